/*
 * Turns each input feature into a series of point features taken from its shape, chosen by the
 * owner's Category: all vertices, evenly spaced or fixed-interval points, start or end points, a
 * center point, or self-intersections. CreateItem hands every row to a PointSampler. Its
 * PreProcessRow builds a lazy point sequence, and each ShouldProcessRow call takes the next point,
 * sets it as the output shape and fills attributes. Category, Direction, PointCount and Spacing
 * are read from the owner while points are being enumerated, not when the sequence is built.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class SampledPointCursor : FeatureQueryBase
	{
		private double spacing;
		private PointCategory category;
		private PointDirection direction;
		private int pointCount;
		public SampledPointCursor(FeatureSource source,
			bool recycling, QueryFilter filter) : base(source, recycling, filter)
		{
			this.category = PointCategory.ALL;
		}
		public PointCategory Category
		{
			get
			{
				return this.category;
			}
			set
			{
				this.category = value;
			}
		}
		public PointDirection Direction
		{
			get
			{
				return this.direction;
			}
			set
			{
				this.direction = value;
			}
		}
		public int PointCount
		{
			get
			{
				return this.pointCount;
			}
			set
			{
				this.pointCount = value;
			}
		}
		public double Spacing
		{
			get
			{
				return this.spacing;
			}
			set
			{
				// A value that is zero or negative becomes 1.0, so -5 is stored as 1.0. The
				// interval loops step by this value.
				this.spacing = value > 0.0d ? value : 1.0d;
			}
		}
		protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor)
		{
			// With fewer than two points, last = PointCount - 1 would be 0 or -1. At PointCount 1
			// the first fraction would be 0/0. The fallback rewrites the owner's Category for
			// good, so later rows see START too.
			if(this.Category == PointCategory.EQUIDISTANT_NUMBER && this.PointCount < 2)
			{
				this.Category = PointCategory.START;
			}
			return new PointSampler(this);
		}
		private sealed class PointSampler : FeatureQueryBase.RowProcessor
		{
			private readonly SampledPointCursor owner;
			private IEnumerator<MapPoint> pointEnumerator;
			private readonly SampledPointCursor.PointSampler.MapPointComparer comparer;

			public PointSampler(SampledPointCursor owner)
				: base(owner)
			{
				this.comparer = new SampledPointCursor.PointSampler.MapPointComparer();
				this.owner = owner;
			}
			/// <summary>
			/// Must run before ShouldProcessRow, which reads the enumerator created here.
			/// </summary>
			protected override void PreProcessRow(Row row,
				ICancelTracker cancelTracker)
			{
				Geometry shape = ((Feature)row).GetShape();
				IEnumerable<MapPoint> points = this.GetPoints(shape,
					cancelTracker, this.owner.Category);
				this.pointEnumerator = points.GetEnumerator();
			}
			protected override bool ShouldProcessRow(Row row,
				ICancelTracker cancelTracker)
			{
				// Returns false once the sequence is used up. Until then, each call yields one
				// more output row for the same input row.
				if(!this.pointEnumerator.MoveNext())
				{
					return false;
				}
				MapPoint point = this.pointEnumerator.Current;
				SetShape(point);
				FillAttributes(SingletonHolder19912.dxxo(this.owner), row);
				return true;
			}
			protected override void PostProcessRow(Row row,
				ICancelTracker cancelTracker)
			{ }
			/// <summary>
			/// Only one category is ever passed. The first category that matches returns at once,
			/// so the loop never combines results. The sequences from the helpers are lazy, so
			/// their cancellation checks happen during ShouldProcessRow.
			/// </summary>
			private IEnumerable<MapPoint> GetPoints(Geometry geometry,
				ICancelTracker cancelTracker,
				params PointCategory[] categories)
			{
				if(InstanceHolder27611.dtrm(geometry))
				{
					return Enumerable.Empty<MapPoint>();
				}
				var multipart = geometry as Multipart;
				foreach(PointCategory category in categories)
				{
					switch(category)
					{
						case PointCategory.ALL:
							return InstanceHolder30511.dtts(geometry);
						case PointCategory.EQUIDISTANT_NUMBER:
							return this.GetEquidistantPoints(geometry,
								cancelTracker);
						case PointCategory.EQUIDISTANT_INTERVAL:
							return this.GetIntervalPoints(geometry,
								cancelTracker);
						case PointCategory.START:
							return new MapPoint[1] { multipart.Points.FirstOrDefault() };
						case PointCategory.END:
							return new MapPoint[1] { multipart.Points.LastOrDefault() };
						case PointCategory.BOTH_ENDS:
							return new MapPoint[2] { multipart.Points.FirstOrDefault(), multipart.Points.LastOrDefault() };
						case PointCategory.CENTER:
							return this.GetCenterPoint(geometry);
						case PointCategory.INTERSECTION:
							return this.GetIntersectionPoints(geometry,
								cancelTracker);
					}
				}
				return Enumerable.Empty<MapPoint>();
			}
			private IEnumerable<MapPoint> GetEquidistantPoints(Geometry geometry,
				ICancelTracker cancelTracker)
			{
				var polyline = geometry as Polyline;
				if(polyline == null)
				{
					// A polygon is passed through InstanceHolder182.eavm. If the result is still
					// not a polyline, the method yields nothing.
					polyline = InstanceHolder182.eavm(geometry as Polygon) as Polyline;
				}
				if(polyline == null)
				{
					yield break;
				}
				int index = 0;
				// The fraction index/last runs from 0 to 1. With PointCount 5, last is 4 and the
				// fractions are 0, 0.25, 0.5, 0.75 and 1, so both ends are included.
				int last = this.owner.PointCount - 1;
				while(index <= last)
				{
					yield return LineMidpointResolver.dzos(InstanceHolder26211.dtqk(), polyline,
						(double)index / (double)last, true, 0.0d, SegmentExtensionType.NoExtension);
					CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
					index++;
				}
			}
			private IEnumerable<MapPoint> GetIntervalPoints(Geometry geometry,
				ICancelTracker cancelTracker)
			{
				var polyline = geometry as Polyline;
				if(polyline == null)
				{
					polyline = InstanceHolder182.eavm(geometry as Polygon) as Polyline;
				}
				if(polyline == null)
				{
					yield break;
				}
				// Any direction other than the two handled here yields no points.
				PointDirection direction = this.owner.Direction;
				if(direction == PointDirection.START_TO_END)
				{
					double length = polyline.Length;
					double distance = 0.0d;
					// The end of the line is excluded. With length 10 and spacing 3, the distances
					// are 0, 3, 6 and 9.
					while(distance < length)
					{
						yield return LineMidpointResolver.dzos(InstanceHolder26211.dtqk(), polyline,
							distance, false, 0.0d, SegmentExtensionType.NoExtension);
						distance += this.owner.Spacing;
						CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
					}
				}
				else if(direction == PointDirection.END_TO_START)
				{
					double distance = polyline.Length;
					// Runs from the far end backward and excludes zero. With length 10 and spacing
					// 3, the distances are 10, 7, 4 and 1.
					while(distance > 0.0d)
					{
						yield return LineMidpointResolver.dzos(InstanceHolder26211.dtqk(), polyline,
							distance, false, 0.0d, SegmentExtensionType.NoExtension);
						distance -= this.owner.Spacing;
						CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
					}
				}
			}
			private IEnumerable<MapPoint> GetCenterPoint(Geometry geometry)
			{
				var polyline = geometry as Polyline;
				// A polyline is sampled at 0.5 with the flag set to true, like the equidistant
				// fractions. Any other geometry goes to LabelPointResolver.dzoq.
				MapPoint point = polyline != null ? LineMidpointResolver.dzos(InstanceHolder26211.dtqk(),
					polyline, 0.5d,
					true, 0.0d,
					SegmentExtensionType.NoExtension) : LabelPointResolver.dzoq(InstanceHolder26211.dtqk(),
					geometry);
				yield return AdaptToGeometry(point, geometry);
			}
			private IEnumerable<MapPoint> GetIntersectionPoints(Geometry geometry,
				ICancelTracker cancelTracker)
			{
				List<MapPoint> points = FindIntersections(geometry as Multipart, cancelTracker);
				if(points == null || !points.Any())
				{
					yield break;
				}
				var builder = new MapPointBuilderEx(geometry.SpatialReference);
				builder.HasZ = geometry.HasZ;
				builder.HasM = geometry.HasM;
				// Exact duplicates are dropped here. One builder is reused for every point, and
				// its spatial reference and Z/M flags come from the source geometry.
				foreach(MapPoint point in points.Distinct(this.comparer))
				{
					InstanceHolder37111.dtyu(builder);
					SharedInstanceHolder186.emwi(builder, point.X, point.Y);
					if(builder.HasZ)
					{
						builder.Z = point.Z;
					}
					if(builder.HasM)
					{
						builder.M = point.M;
					}
					yield return builder.ToGeometry();
				}
			}
			private static List<MapPoint> FindIntersections(Multipart multipart,
				ICancelTracker cancelTracker)
			{
				if(multipart == null)
				{
					return null;
				}
				// The envelopes are computed once, so each pair of segments can be rejected
				// cheaply before the costlier intersection test.
				Segment[] segments = InstanceHolder224.GetSegments(multipart).ToArray();
				Envelope[] envelopes = segments.Select(segment => SingletonHolder015.GetExtent(segment)).ToArray();
				var result = new List<MapPoint>();
				bool hasZ = multipart.HasZ;
				double xyTolerance = InstanceHolder39111.duai(multipart.SpatialReference);
				double zTolerance = InstanceHolder39211.duak(multipart.SpatialReference);
				for(int i = 0; i < segments.Length; i++)
				{
					// Each unordered pair is tested once, because k starts after i. The cost grows
					// with the square of the segment count.
					for(int k = i + 1; k < segments.Length; k++)
					{
						if(InstanceHolder28711.AreDisjoint(envelopes[i], envelopes[k]))
						{
							continue;
						}
						// Consecutive segments whose envelopes touch are skipped, so a shared
						// vertex is not reported as a crossing.
						if(i + 1 == k && SingletonHolder004.Touches(envelopes[i], envelopes[k]))
						{
							continue;
						}
						Polyline first = InstanceHolder31111.ToPolyline(segments[i], hasZ, false);
						Polyline second = InstanceHolder31111.ToPolyline(segments[k], hasZ, false);
						IEnumerable<MapPoint> crossings = SingletonHolder005.GetIntersectionPoints(first, second);
						if(crossings == null)
						{
							continue;
						}
						foreach(MapPoint point in crossings)
						{
							MapPoint onFirst = SingletonHolder006.GetPointOnLine(first, point, xyTolerance);
							MapPoint onSecond = SingletonHolder006.GetPointOnLine(second, point, xyTolerance);
							// A crossing counts only if it lies on both segments within the XY
							// tolerance. For Z-aware shapes, the Z values of the two must also
							// differ by less than the Z tolerance, so crossings at different
							// heights are dropped.
							if(onFirst != null && onSecond != null)
							{
								if(!hasZ || Math.Abs(onFirst.Z - onSecond.Z) < zTolerance)
								{
									result.Add(point);
								}
							}
						}
					}
					// Cancellation is checked once per outer segment, not once per pair.
					if(cancelTracker != null)
					{
						CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
					}
				}
				return result;
			}
			private static MapPoint AdaptToGeometry(MapPoint point,
				Geometry geometry)
			{
				// Builds a fresh point with the geometry's spatial reference and Z/M awareness. Z
				// or M is set to 0 when the source point lacks it.
				var builder = new MapPointBuilderEx((SpatialReference)null);
				builder.X = point.X;
				builder.Y = point.Y;
				builder.HasZ = geometry.HasZ;
				builder.HasM = geometry.HasM;
				builder.SpatialReference = geometry.SpatialReference;
				if(builder.HasZ)
				{
					builder.Z = point.HasZ ? point.Z : 0.0d;
				}
				if(builder.HasM)
				{
					builder.M = point.HasM ? point.M : 0.0d;
				}
				return builder.ToGeometry();
			}
			public sealed class MapPointComparer : IEqualityComparer<MapPoint>
			{
				public bool Equals(MapPoint a,
					MapPoint b)
				{
					// A null on either side, even when both are null, or a mismatch in Z-awareness
					// makes the points unequal. Coordinates are compared exactly, with no
					// tolerance.
					if(a == null || b == null || a.HasZ != b.HasZ)
					{
						return false;
					}
					if(a.X != b.X || a.Y != b.Y)
					{
						return false;
					}
					if(!a.HasZ)
					{
						return true;
					}
					return a.Z == b.Z;
				}
				public int GetHashCode(MapPoint a)
				{
					// Z is left out of the hash. This stays consistent, because points that are
					// equal always share X and Y.
					return a.X.GetHashCode() ^ a.Y.GetHashCode();
				}
			}
		}
	}
}
