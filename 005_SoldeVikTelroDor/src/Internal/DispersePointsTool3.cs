/*
 * Writes a copy of each input point into InputClass, moving a point to a random nearby spot when
 * other features share its neighbourhood, and can also write a line from the original position to
 * the new one into OutputClass. Execute walks a cursor over the source features and, for each
 * point, queries the source for features that intersect a buffer of the layer distance. It calls
 * CreateRandomPoint only when more than one feature is found. The points array is shared state:
 * Execute stores each written point at slot iterator, and CreateRandomPoint checks the slots below
 * that index.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class DispersePointsTool3 : DispersePointsToolBase
	{
		/// <summary>
		/// Caps the candidate positions tried per point, so that crowded areas cannot loop forever.
		/// </summary>
		private const int maxPlacementAttempts = 10;
		private PointD[] points;

		public DispersePointsTool3(DispersePointsSettings settings, List<int> oids)
			: base(settings, oids)
		{
		}

		public override void Execute(SoldeVik.TelroDor.Core.ICancelTracker cancelTracker, IToolMessages msgs = null)
		{
			var p = (DispersePointsSettings)this.Source;
			FeatureSource featureSource = p.FeatureSource;
			var parameters = p.Parameters;
			// The local named useSelection holds CreateOutput and controls whether line rows are
			// written; the query's own selection flag comes from UseSelection.
			var useSelection = p.CreateOutput;
			var d = AreaCalculator.GetValue(p.Layer);
			var spacing = p.MinimumSpacing;
			var iterator = 0;
			var hasZ = featureSource.GetHasZ();
			var hasM = featureSource.HasMeasures();
			var subFields = featureSource.GetOidFieldName();
			var dispersed = false;

			if (cancelTracker != null)
			{
				CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
			}

			FeatureQuery query = QueryContextFactory.Create();
			QueryFilterBinder.SetSource(query, p.FeatureSource);
			query.UseSelection = p.UseSelection;
			using (RowCursor searchCursor = CursorFactory.Open(query, cancelTracker, out FeatureCount))
			{
				cancelTracker.InitCancelTracker(0L, FeatureCount, 1L);
				cancelTracker.SetMessage(string.Format(Properties.Resources.ExecutingProgressorInitialize));

				// FeatureCount is set by the cursor open, so the array has one slot per feature
				// the cursor reports.
				this.points = new PointD[FeatureCount];
				using (RowBuffer pointsBuffer = RowBufferFactory.Create(InputClass))
				{
					IReadOnlyList<Field> pointsFields = pointsBuffer.GetFields();
					RowBuffer linesBuffer = null;
					int lineShapeIndex = 0;
					int lineSourceIdIndex = 0;
					int linePointIdIndex = 0;

					if (useSelection)
					{
						linesBuffer = RowBufferFactory.Create(OutputClass);
						linesBuffer.GetFields();
						lineShapeIndex = FieldIndexFinder.FindField(OutputClass, OutputClass.GetShapeFieldName());
						lineSourceIdIndex = FieldIndexFinder.FindField(OutputClass, StringResourceDecoder.Decrypt("", 62072));
						linePointIdIndex = FieldIndexFinder.FindField(OutputClass, StringResourceDecoder.Decrypt("", 60788));
					}

					var shapeIndex = FieldIndexFinder.FindField(InputClass, InputClass.GetShapeFieldName());
					using (IEnumerator<Feature> rowCursor = searchCursor.AsFeatures().GetEnumerator())
					{
						while (rowCursor.MoveNext())
						{
							using (Feature inputRow = rowCursor.Current)
							{
								CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
								var inputShape = inputRow.GetShape() as MapPoint;
								if (inputShape.IsEmpty)
								{
									// An empty shape takes a slot but never writes it, so that
									// slot keeps the default 0,0 that CreateRandomPoint still
									// compares against.
									iterator++;
									continue;
								}
								var random = new Random();
								try
								{
									//Query for existing points within the distance so they can be given a valid offset
									Geometry spatialFilterGeometry = (d > 0.0) ? GeometryEngine.Instance.Buffer(inputShape, d) : inputShape;
									var spatialFilter = new SpatialQueryFilter() { FilterGeometry = spatialFilterGeometry, SpatialRelationship = SpatialRelationship.Intersects, SubFields = subFields };
									var existingPointCount = 0;
									FeatureLayer inputLayer = featureSource.FeatureLayer;
									FeatureClass inputTable = featureSource.FeatureClassItem;
									if (inputLayer != null)
									{
										// Take(2) stops counting at two, because only "more than
										// one" matters. When neither a layer nor a table is
										// present, the count stays 0 and the point is kept where
										// it is.
										existingPointCount = inputLayer.GetFeatures(spatialFilter, false, false).Take(2).Count();
									}
									else
									{
										if (inputTable != null)
										{
											existingPointCount = inputTable.Search(spatialFilter, true).AsEnumerable().Take(2).Count();
										}
									}

									MapPoint offsetPoint = null;
									Polyline pathLine = null;
									if (existingPointCount > 1)
									{
										dispersed = true;
										// The layer distance is passed as the clearance from
										// earlier points and the spacing as the search radius
										// around the original point.
										var newPoint = CreateRandomPoint(d, spacing, random, inputShape.X, inputShape.Y, iterator);
										var builder = new MapPointBuilderEx(inputShape.SpatialReference);
										builder.X = newPoint.X;
										builder.Y = newPoint.Y;
										// Z and M are copied from the original point, so only X
										// and Y move.
										if (hasZ)
										{
											builder.HasZ = true;
											builder.Z = inputShape.Z;
										}
										if (hasM)
										{
											builder.HasM = true;
											builder.M = inputShape.M;
										}
										offsetPoint = builder.ToGeometry();
										if (useSelection)
										{
											var pathPoints = new List<MapPoint>();
											pathPoints.Add(inputShape);
											pathPoints.Add(offsetPoint);
											pathLine = PolylineBuilderEx.CreatePolyline(pathPoints, inputShape.SpatialReference);
										}
									}
									else
									{
										dispersed = false;
										offsetPoint = inputShape;
									}
									// Every written point, moved or not, is recorded here so that
									// later placements keep their distance from it.
									this.points[iterator].X = offsetPoint.X;
									this.points[iterator].Y = offsetPoint.Y;

									pointsBuffer[shapeIndex] = offsetPoint;
									AttributeCopier.Copy(pointsBuffer, CopyFieldIndexes, inputRow, pointsFields);

									if (parameters.ContainsKey(DispersePointsParameter.FID))
									{
										var oidIndex = FieldIndexFinder.FindField(InputClass, OidFieldName);
										pointsBuffer[oidIndex] = inputRow.GetObjectID();
									}

									// The X and Y fields receive the original coordinates, not the
									// offset ones.
									if (parameters.ContainsKey(DispersePointsParameter.POINT_X))
									{
										var pointXIndex = FieldIndexFinder.FindField(InputClass, XFieldName);
										pointsBuffer[pointXIndex] = inputShape.X;
									}

									if (parameters.ContainsKey(DispersePointsParameter.POINT_Y))
									{
										var pointYIndex = FieldIndexFinder.FindField(InputClass, YFieldName);
										pointsBuffer[pointYIndex] = inputShape.Y;
									}

									// The new feature's object id is needed below to link the line
									// row to it.
									Feature outputFeature = InputClass.CreateRow(pointsBuffer);

									if (useSelection & dispersed)
									{
										linesBuffer[lineShapeIndex] = pathLine;
										linesBuffer[lineSourceIdIndex] = inputRow.GetObjectID();
										linesBuffer[linePointIdIndex] = outputFeature.GetObjectID();
										OutputClass.CreateRow(linesBuffer);
									}

									iterator++;
									// Empty shapes and failed rows skip this progress step. On a
									// caught exception iterator is not advanced, so the next
									// feature reuses the slot.
									AdvanceProgress(cancelTracker);
								}
								catch (Exception ex)
								{
									SingletonHolder0275.LogException(ex);
								}
							}
						}
					}

					if (useSelection)
					{
						// This buffer is not inside a using block, so it is released here; it
						// exists only when lines were requested.
						linesBuffer.Dispose();
					}
				}
			}
		}

		private PointD CreateRandomPoint(double buffer, double radius, Random random, double xCenter, double yCenter, int numberOfExistingPoints)
		{
			double x = 0d;
			double y = 0d;
			var attempt = 0;
			var bufferSquared = buffer * buffer;
			var radiusSquared = radius * radius;
			//Maintain placing even for 10 tries to not loop forever
			while (attempt++ < maxPlacementAttempts)
			{
				// Taking the square root of a uniform value times radius² spreads candidates
				// evenly over the disc's area. For example, with radius 10 and a draw of 0.25, r =
				// √25 = 5.
				var r = Math.Sqrt(random.NextDouble() * radiusSquared);
				var theta = random.NextDouble() * 2 * Math.PI;
				x = xCenter + (r * Math.Cos(theta));
				y = yCenter + (r * Math.Sin(theta));

				int i;
				for (i = 0; i < numberOfExistingPoints; i++)
				{
					// Squared distances are compared with the squared buffer, which avoids a
					// square root for each check.
					if (SquaredDistance(x, y, this.points[i].X, this.points[i].Y) < bufferSquared)
					{
						break;
					}
				}
				// i reaches the count only when no earlier point was too close, which accepts this
				// candidate.
				if (i == numberOfExistingPoints)
				{
					break;
				}
			}

			// When all attempts fail, the last candidate is returned anyway, even though it lies
			// too close to an earlier point.
			var newPoint = default(PointD);
			newPoint.X = x;
			newPoint.Y = y;
			return newPoint;
		}
	}
}
