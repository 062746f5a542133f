/*
 * Exports the features of one source into a GPX document as waypoints, routes or tracks, chosen
 * from the options' feature type and the source's geometry type. ExportAsync resolves the source
 * and a fresh GPX container, runs RunExport through SingletonHolder3035.codd, and saves the
 * container afterwards. RunExport sets up the coordinate transformation state shared by every
 * export method, then dispatches to one of them. Each export method calls PrepareFields first,
 * because FillAttributes, GetValue and SetTime all read the _featureData it stores. Point sources
 * for routes and tracks are buffered and grouped by key fields, while polyline and polygon sources
 * give one route or track per feature.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.GPX;
using SoldeVik.TelroDor.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class GpxFeatureExporter
	{
		/// <summary>
		/// Field indexes resolved by PrepareFields for one export; any array may be null, and its
		/// entries are read straight back from each feature.
		/// </summary>
		internal class FeatureData
		{
			public int[] Values;

			public int[] Elevations;

			public int[] Extensions;

			public int[] FieldIndexes;

			/// <summary>
			/// Stays -1 when no time field is mapped, which SetTime treats as having no time
			/// column.
			/// </summary>
			public int TimeFieldIndex = -1;
		}

		/// <summary>
		/// Source, feature type, field map, flags and output path are all read from these options
		/// rather than stored separately.
		/// </summary>
		internal readonly GpxExportOptions _options;

		private readonly SpatialReference _targetSpatialReference;

		/// <summary>
		/// Set by RunExport before any export method runs; CreatePoint, ExportRoutes and
		/// ExportTracks check it together with a non-null _transformation.
		/// </summary>
		private bool _useTransformation;

		/// <summary>
		/// Null when no transformation was needed or none could be created; geometry is then
		/// projected directly to _targetSpatialReference.
		/// </summary>
		private ProjectionTransformation _transformation;

		/// <summary>
		/// Replaced on every PrepareFields call, so the attribute helpers always see the indexes of
		/// the export currently running.
		/// </summary>
		private FeatureData _featureData;

		public GpxFeatureExporter(GpxExportOptions options)
		{
			ArgumentGuard.NotNull(options, "SoldeVik.TelroDor/Internal/cgv.cs");
			_options = options;
			// The target spatial reference is fixed once here and used for every projection in
			// this exporter.
			_targetSpatialReference = InstanceHolder3382.GetSpatialReference();
		}

		public async Task ExportAsync(ICancelTracker cancelTracker)
		{
			try
			{
				// Source, feature type and GPX container are obtained before the work runs, so
				// RunExport receives ready objects.
				FeatureSource source = OptionsSourceGetter.GetSource(_options);
				GpxFeatureType featureType = SingletonHolder0012.GetFeatureType(_options);
				IGpxSource gpx = SingletonHolder0022.CreateGpxSource(ServiceLocator2.Instance);
				// Save follows this await, so the container is written only after RunExport has
				// added everything; a cancellation or invalid-geometry exception skips the save.
				await SingletonHolder3035.codd(new Action(() => RunExport(cancelTracker, featureType, source, gpx)), TaskCreationOptions.None);
				SingletonHolder0042.Save(gpx, SingletonHolder0032.GetOutputPath(_options));
			}
			catch (Exception ex)
			{
				// Failures are logged and rethrown with a bare throw, which keeps the original
				// stack trace for the caller.
				SingletonHolder0275.LogException(ex);
				throw;
			}
		}

		private void RunExport(ICancelTracker cancelTracker, GpxFeatureType featureType, FeatureSource source, IGpxSource gpx)
		{
			// The source spatial reference is compared with the target to decide whether a
			// transformation object is worth creating.
			SpatialReference sourceSpatialReference = InstanceHolder13312.GetSpatialReference(OptionsSourceGetter.GetSource(_options));
			_useTransformation = InstanceHolder46311.NeedsTransformation(sourceSpatialReference, _targetSpatialReference);
			if (_useTransformation)
			{
				// The transformation is built for the source's extent; if this returns null the
				// flag is cleared below and plain ProjectTo is used instead.
				_transformation = InstanceHolder4542.CreateTransformation(sourceSpatialReference, _targetSpatialReference, InstanceHolder37411.GetExtent(OptionsSourceGetter.GetSource(_options), false, null, false));
				if (_transformation == null)
				{
					_useTransformation = false;
				}
			}
			// Waypoints accept the source as it is, while routes and tracks branch on geometry
			// type; any other feature type or geometry type exports nothing.
			if (featureType == GpxFeatureType.WayPoint)
			{
				ExportWayPoints(source, gpx, cancelTracker);
				return;
			}
			if (featureType == GpxFeatureType.Route)
			{
				GeometryType routeGeometryType = SelfHolder0743.GetGeometryType(source);
				if (routeGeometryType == GeometryType.Polyline || routeGeometryType == GeometryType.Polygon)
				{
					ExportRoutes(source, gpx, cancelTracker);
					return;
				}
				// A point source exported as routes makes its points the route vertices, grouped
				// later by a route key field.
				if (routeGeometryType == GeometryType.Point)
				{
					ExportRoutePoints(source, gpx, cancelTracker);
				}
				return;
			}
			if (featureType != GpxFeatureType.Track)
			{
				return;
			}
			GeometryType trackGeometryType = SelfHolder0743.GetGeometryType(source);
			if (trackGeometryType == GeometryType.Polyline || trackGeometryType == GeometryType.Polygon)
			{
				ExportTracks(source, gpx, cancelTracker);
				return;
			}
			if (trackGeometryType == GeometryType.Point)
			{
				ExportTrackPoints(source, gpx, cancelTracker);
			}
		}

		/// <summary>
		/// Writes one waypoint per feature, directly into the container, with no grouping.
		/// </summary>
		private void ExportWayPoints(FeatureSource source, IGpxSource gpx, ICancelTracker cancelTracker)
		{
			bool hasZ = SelfHolder0763.HasZ(source);
			PrepareFields(source, GpxFeatureType.WayPoint);
			GpxContext context = GpxContextFactory.Create(GpxFeatureType.WayPoint);
			long count;
			// The out count sets the progress range and the totals shown in progress messages.
			using (RowCursor cursor = Search(cancelTracker, source, null, out count))
			{
				InstanceHolder13512.SetMessage(cancelTracker, StringFormatter2.Format(InstanceHolder4562.GetProgressFormat(), source.Name, 0, count));
				SelfHolder1363.SetRange(cancelTracker, 0L, count, 1L);
				foreach (Feature feature in InstanceHolder26011.AsFeatures(cursor))
				{
					using (feature)
					{
						CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
						MapPoint shape = GeometryExtensions.GetShape<MapPoint>(feature);
						GpxWayPoint wayPoint = CreatePoint<GpxWayPoint>(shape, hasZ, (GpxContext pointContext) => GpxWayPointFactory.Create(pointContext), context);
						if (wayPoint == null)
						{
							// Features with no usable point are skipped before
							// ProgressStepper.Step, so they do not advance the progress position.
							continue;
						}
						FillAttributes(wayPoint, feature);
						SetTime(wayPoint, feature);
						GpxSourceWriter.Add(gpx, wayPoint);
						ProgressStepper.Step(cancelTracker);
						// The message is refreshed every 20 exported points, e.g. at positions 20,
						// 40 and 60, rather than on every feature.
						if (ProgressCounter.GetPosition(cancelTracker) % 20 == 0)
						{
							InstanceHolder13512.SetMessage(cancelTracker, StringFormatter2.Format(InstanceHolder4562.GetProgressFormat(), source.Name, ProgressCounter.GetPosition(cancelTracker), count));
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads point features as route vertices, buffers them all, and then builds one route per
		/// distinct route key.
		/// </summary>
		private void ExportRoutePoints(FeatureSource source, IGpxSource gpx, ICancelTracker cancelTracker)
		{
			bool hasZ = SelfHolder0763.HasZ(source);
			// The service field names are passed to PrepareFields so their values land in
			// FieldIndexes and become sort values on each point.
			string[] fields = GpxRoutePoint.ServiceFieldNames;
			PrepareFields(source, GpxFeatureType.RoutePoint, fields);
			QueryFilter filter;
			// The filter applies only when every service field exists; for fields F1 and F2 the
			// clause is "F1 IS NOT NULL AND F2 IS NOT NULL". Otherwise the query gets no filter.
			if (!Enumerable.All(fields, (string name) => FieldExistenceCheck.HasField(source, name)))
			{
				filter = null;
			}
			else
			{
				filter = new QueryFilter();
				SelfHolder1812.SetWhereClause(filter, String.Join(" AND ", Enumerable.Select(fields, (string id) => id + " IS NOT NULL")));
			}
			List<GpxRoutePoint> points = new List<GpxRoutePoint>();
			GpxContext routeContext = GpxContextFactory.Create(GpxFeatureType.Route);
			GpxContext pointContext = GpxContextFactory.Create(GpxFeatureType.RoutePoint);
			long count;
			using (RowCursor cursor = Search(cancelTracker, source, filter, out count))
			{
				InstanceHolder13512.SetMessage(cancelTracker, StringFormatter2.Format(InstanceHolder4562.GetProgressFormat(), source.Name, 0, count));
				SelfHolder1363.SetRange(cancelTracker, 0L, count, 1L);
				foreach (Feature feature in InstanceHolder26011.AsFeatures(cursor))
				{
					using (feature)
					{
						CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
						MapPoint shape = GeometryExtensions.GetShape<MapPoint>(feature);
						GpxRoutePoint point = CreatePoint<GpxRoutePoint>(shape, hasZ, (GpxContext context) => GpxRoutePointFactory.Create(context), pointContext);
						if (point == null)
						{
							continue;
						}
						FillAttributes(point, feature);
						SetTime(point, feature);
						// Points are kept in memory until the cursor is exhausted, because a route
						// can only be built once all its points are known.
						points.Add(point);
						ProgressStepper.Step(cancelTracker);
						if (ProgressCounter.GetPosition(cancelTracker) % 20 == 0)
						{
							InstanceHolder13512.SetMessage(cancelTracker, StringFormatter2.Format(InstanceHolder4562.GetProgressFormat(), source.Name, ProgressCounter.GetPosition(cancelTracker), count));
						}
					}
				}
			}
			// GroupBy keeps keys in order of first appearance and points in cursor order, so each
			// route's vertices follow the order the rows were read.
			foreach (IGrouping<int, GpxRoutePoint> group in Enumerable.GroupBy(points, (GpxRoutePoint item) => RoutePointRouteKey.Get(item)))
			{
				GpxRoute route = GpxRouteFactory.Create(routeContext);
				RoutePointsSetter.SetPoints(route, Enumerable.ToList<IPoint2D>(group));
				GpxSourceWriter.Add(gpx, route);
			}
			points.Clear();
		}

		/// <summary>
		/// Builds tracks from point features with two levels of grouping: by track key into tracks,
		/// then by segment key into segments.
		/// </summary>
		private void ExportTrackPoints(FeatureSource source, IGpxSource gpx, ICancelTracker cancelTracker)
		{
			bool hasZ = SelfHolder0763.HasZ(source);
			string[] fields = GpxTrackPoint.ServiceFieldNames;
			PrepareFields(source, GpxFeatureType.TrackPoint, fields);
			QueryFilter filter;
			// Same rule as for route points: the null-excluding filter is used only when all track
			// service fields exist.
			if (!Enumerable.All(fields, (string name) => FieldExistenceCheck.HasField(source, name)))
			{
				filter = null;
			}
			else
			{
				filter = new QueryFilter();
				SelfHolder1812.SetWhereClause(filter, String.Join(" AND ", Enumerable.Select(fields, (string id) => id + " IS NOT NULL")));
			}
			List<GpxTrackPoint> points = new List<GpxTrackPoint>();
			GpxContext trackContext = GpxContextFactory.Create(GpxFeatureType.Track);
			GpxContext pointContext = GpxContextFactory.Create(GpxFeatureType.TrackPoint);
			long count;
			using (RowCursor cursor = Search(cancelTracker, source, filter, out count))
			{
				InstanceHolder13512.SetMessage(cancelTracker, StringFormatter2.Format(InstanceHolder4562.GetProgressFormat(), source.Name, 0, count));
				SelfHolder1363.SetRange(cancelTracker, 0L, count, 1L);
				foreach (Feature feature in InstanceHolder26011.AsFeatures(cursor))
				{
					using (feature)
					{
						CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
						MapPoint shape = GeometryExtensions.GetShape<MapPoint>(feature);
						GpxTrackPoint point = CreatePoint<GpxTrackPoint>(shape, hasZ, (GpxContext context) => GpxTrackPointFactory.Create(context), pointContext);
						if (point == null)
						{
							continue;
						}
						FillAttributes(point, feature);
						SetTime(point, feature);
						points.Add(point);
						ProgressStepper.Step(cancelTracker);
						if (ProgressCounter.GetPosition(cancelTracker) % 20 == 0)
						{
							InstanceHolder13512.SetMessage(cancelTracker, StringFormatter2.Format(InstanceHolder4562.GetProgressFormat(), source.Name, ProgressCounter.GetPosition(cancelTracker), count));
						}
					}
				}
			}
			foreach (IGrouping<int, GpxTrackPoint> group in Enumerable.GroupBy(points, (GpxTrackPoint item) => TrackPointTrackKey.Get(item)))
			{
				GpxTrack track = GpxTrackFactory.Create(trackContext);
				// Within one track, points sharing a segment key form one segment, with both
				// segments and points in first-seen cursor order.
				IEnumerable<IGrouping<int, GpxTrackPoint>> segmentGroups = Enumerable.GroupBy(group, (GpxTrackPoint item) => TrackPointSegmentKey.Get(item));
				TrackSegmentsSetter.SetSegments(track, Enumerable.ToArray(Enumerable.Select(segmentGroups, (IGrouping<int, GpxTrackPoint> segmentGroup) =>
				{
					GpxTrackSegment segment = GpxTrackSegmentFactory.Create();
					SegmentPointsSetter.SetPoints(segment, Enumerable.ToList<IPoint2D>(segmentGroup));
					return segment;
				})));
				GpxSourceWriter.Add(gpx, track);
			}
			points.Clear();
		}

		/// <summary>
		/// Writes one route per polyline or polygon feature, using its vertices as route points.
		/// </summary>
		private void ExportRoutes(FeatureSource source, IGpxSource gpx, ICancelTracker cancelTracker)
		{
			bool hasZ = SelfHolder0763.HasZ(source);
			PrepareFields(source, GpxFeatureType.Route);
			GpxContext routeContext = GpxContextFactory.Create(GpxFeatureType.Route);
			GpxContext pointContext = GpxContextFactory.Create(GpxFeatureType.RoutePoint);
			long count;
			using (RowCursor cursor = Search(cancelTracker, source, null, out count))
			{
				InstanceHolder13512.SetMessage(cancelTracker, StringFormatter2.Format(InstanceHolder4562.GetProgressFormat(), source.Name, 0, count));
				SelfHolder1363.SetRange(cancelTracker, 0L, count, 1L);
				foreach (Feature feature in InstanceHolder26011.AsFeatures(cursor))
				{
					using (feature)
					{
						CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
						Multipart shape = GeometryExtensions.GetShape<Multipart>(feature);
						if (shape != null)
						{
							// The feature shape is projected here before its vertices reach
							// CreatePoint.
							if (_useTransformation && _transformation != null)
							{
								shape = (Multipart)InstanceHolder4552.Project(InstanceHolder26211.dtqk(), shape, _transformation);
							}
							else
							{
								shape = GeometryExtensions.ProjectTo<Multipart>(shape, _targetSpatialReference);
							}
						}
						GpxRoute route = GpxRouteFactory.Create(routeContext);
						// An empty or null shape still yields a route carrying the feature's
						// attributes, but with no points.
						if (!InstanceHolder27611.IsNullOrEmpty(shape))
						{
							// One invalid geometry throws and stops the whole export, so nothing
							// is saved.
							if (MultipartValidator.IsInvalid(shape))
							{
								throw StaticInstanceHolder322.CreateException(ExportMessages.GetInvalidGeometryMessage());
							}
							// Select is lazy; the ToList below evaluates it while the feature is
							// still open, which the SetTime call inside needs.
							IEnumerable<GpxRoutePoint> routePoints = Enumerable.Select(InstanceHolder30411.GetPoints(shape), (MapPoint vertex) =>
							{
								GpxRoutePoint routePoint = CreatePoint<GpxRoutePoint>(vertex, hasZ, (GpxContext context) => GpxRoutePointFactory.Create(context), pointContext);
								SetTime(routePoint, feature);
								return routePoint;
							});
							// Null results from CreatePoint, for vertices that project to nothing,
							// are dropped here.
							RoutePointsSetter.SetPoints(route, Enumerable.ToList<IPoint2D>(Enumerable.Where(routePoints, (GpxRoutePoint item) => item != null)));
						}
						FillAttributes(route, feature);
						GpxSourceWriter.Add(gpx, route);
						ProgressStepper.Step(cancelTracker);
						if (ProgressCounter.GetPosition(cancelTracker) % 20 == 0)
						{
							InstanceHolder13512.SetMessage(cancelTracker, StringFormatter2.Format(InstanceHolder4562.GetProgressFormat(), source.Name, ProgressCounter.GetPosition(cancelTracker), count));
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes one track per polyline or polygon feature, turning each geometry part into one
		/// track segment.
		/// </summary>
		private void ExportTracks(FeatureSource source, IGpxSource gpx, ICancelTracker cancelTracker)
		{
			bool hasZ = SelfHolder0763.HasZ(source);
			PrepareFields(source, GpxFeatureType.Track);
			GpxContext trackContext = GpxContextFactory.Create(GpxFeatureType.Track);
			GpxContext pointContext = GpxContextFactory.Create(GpxFeatureType.TrackPoint);
			long count;
			using (RowCursor cursor = Search(cancelTracker, source, null, out count))
			{
				InstanceHolder13512.SetMessage(cancelTracker, StringFormatter2.Format(InstanceHolder4562.GetProgressFormat(), source.Name, 0, count));
				SelfHolder1363.SetRange(cancelTracker, 0L, count, 1L);
				foreach (Feature feature in InstanceHolder26011.AsFeatures(cursor))
				{
					using (feature)
					{
						CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
						Multipart shape = GeometryExtensions.GetShape<Multipart>(feature);
						if (shape != null)
						{
							if (_useTransformation && _transformation != null)
							{
								shape = (Multipart)InstanceHolder4552.Project(InstanceHolder26211.dtqk(), shape, _transformation);
							}
							else
							{
								shape = GeometryExtensions.ProjectTo<Multipart>(shape, _targetSpatialReference);
							}
						}
						GpxTrack track = GpxTrackFactory.Create(trackContext);
						if (!InstanceHolder27611.IsNullOrEmpty(shape))
						{
							if (MultipartValidator.IsInvalid(shape))
							{
								throw StaticInstanceHolder322.CreateException(ExportMessages.GetInvalidGeometryMessage());
							}
							// Parts and their vertices are read lazily; ToList on the segments
							// forces both levels to run before the feature is disposed.
							IEnumerable<GpxTrackSegment> segments = Enumerable.Select(InstanceHolder33811.GetParts(shape), (ReadOnlySegmentCollection part) =>
							{
								GpxTrackSegment segment = GpxTrackSegmentFactory.Create();
								IEnumerable<GpxTrackPoint> trackPoints = Enumerable.Select(InstanceHolder35611.GetPoints(part), (MapPoint vertex) =>
								{
									GpxTrackPoint trackPoint = CreatePoint<GpxTrackPoint>(vertex, hasZ, (GpxContext context) => GpxTrackPointFactory.Create(context), pointContext);
									SetTime(trackPoint, feature);
									return trackPoint;
								});
								SegmentPointsSetter.SetPoints(segment, Enumerable.ToList<IPoint2D>(Enumerable.Where(trackPoints, (GpxTrackPoint item) => item != null)));
								return segment;
							});
							// Each segment keeps only the vertices that CreatePoint turned into
							// points, so a part may end up as an empty segment.
							TrackSegmentsSetter.SetSegments(track, Enumerable.ToList<IPart>(segments));
						}
						FillAttributes(track, feature);
						GpxSourceWriter.Add(gpx, track);
						ProgressStepper.Step(cancelTracker);
						if (ProgressCounter.GetPosition(cancelTracker) % 20 == 0)
						{
							InstanceHolder13512.SetMessage(cancelTracker, StringFormatter2.Format(InstanceHolder4562.GetProgressFormat(), source.Name, ProgressCounter.GetPosition(cancelTracker), count));
						}
					}
				}
			}
		}

		/// <summary>
		/// The extended option adds link and extension columns to the basic value columns; without
		/// it those two arrays stay null and FillAttributes skips them.
		/// </summary>
		private void PrepareFields(FeatureSource source, GpxFeatureType type, string[] fields = null)
		{
			string timeField;
			bool extended = OptionsExtendedFlag.IsEnabled(_options);
			GpxFlags flags = extended ? GpxFlags.Basic | GpxFlags.Extended : GpxFlags.Basic;
			FeatureData data = new FeatureData();
			data.Values = ValueFieldResolver.Resolve(source, type, flags, OptionsFieldMap.Get(_options));
			data.Elevations = flags.HasFlag(GpxFlags.Extended) ? LinkFieldResolver.Resolve(source) : null;
			data.Extensions = flags.HasFlag(GpxFlags.Extended) ? ExtensionFieldResolver.Resolve(source, type) : null;
			// Only the point-based exports pass fields, so FieldIndexes is null for waypoints,
			// routes and tracks built from multipart shapes.
			data.FieldIndexes = fields != null ? Enumerable.ToArray(Enumerable.Select(fields, (string name) => FieldIndexLookup.GetIndex(source, name))) : null;
			_featureData = data;
			// TimeFieldIndex is updated only when the field map has a Time entry; otherwise it
			// keeps the -1 default.
			if (AttributeFieldLookup.TryGetField(OptionsFieldMap.Get(_options), GPXAttributeTypes.Time, out timeField))
			{
				_featureData.TimeFieldIndex = SelfHolder3262.GetFieldIndex(source, timeField);
			}
		}

		/// <summary>
		/// Builds a query over the source, with the optional filter and the fields listed in the
		/// options, and returns the open cursor plus the row count through the out parameter.
		/// </summary>
		private RowCursor Search(ICancelTracker a, FeatureSource b, QueryFilter c, out long d)
		{
			FeatureQuery e = QueryContextFactory.Create();
			QueryFilterBinder.SetSource(e, b);
			QueryFilterSetter.SetFilter(e, c);
			QueryFieldsBinder.SetFields(e, OptionsQueryFields.Get(_options));
			return CursorFactory.Open(e, a, out d);
		}

		/// <summary>
		/// Projects one point to the target reference and copies its X and Y into a new GPX point
		/// made by the factory; it returns null when the projected point is null or empty.
		/// </summary>
		private T CreatePoint<T>(MapPoint point, bool hasZ, Func<GpxContext, T> factory, GpxContext context) where T : GpxPointBase
		{
			MapPoint projected = point;
			if (projected != null)
			{
				if (_useTransformation && _transformation != null)
				{
					projected = (MapPoint)InstanceHolder4552.Project(InstanceHolder26211.dtqk(), projected, _transformation);
				}
				else
				{
					projected = GeometryExtensions.ProjectTo<MapPoint>(projected, _targetSpatialReference);
				}
			}
			if (InstanceHolder27611.IsNullOrEmpty(projected))
			{
				// T is constrained to GpxPointBase, a class, so default(T) is null, which every
				// caller checks or filters.
				return default(T);
			}
			T result = factory(context);
			PointXSetter.SetX(result, InstanceHolder30811.GetX(projected));
			PointYSetter.SetY(result, InstanceHolder30911.GetY(projected));
			return result;
		}

		/// <summary>
		/// Copies the feature's values into the item's values, links, extensions and sort values,
		/// each only when its index array exists.
		/// </summary>
		private void FillAttributes(GpxFeatureBase item, Feature feature)
		{
			int[] values = _featureData.Values;
			if (values != null)
			{
				FeatureValuesSetter.SetValues(item, Enumerable.ToArray(Enumerable.Select(values, (int index) => GetValue(feature, index))));
			}
			int[] elevations = _featureData.Elevations;
			if (elevations != null && elevations.Length != 0)
			{
				// Values that are not strings become null through the as cast; texts for which
				// Slot260.cpca returns true give no link, and the null entries are removed before
				// SetLinks.
				IEnumerable<Link2> links = Enumerable.Select(elevations, new Func<int, Link2>((int index) =>
				{
					string text = RowValueReader2.GetValue(feature, index) as string;
					if (Slot260.cpca(text))
					{
						return null;
					}
					Link2 link = GeqFactory.Create();
					LinkHrefSetter.SetHref(link, text);
					return link;
				}));
				FeatureLinksSetter.SetLinks(item, Enumerable.ToList(Enumerable.Where(links, (Link2 link) => link != null)));
			}
			int[] extensions = _featureData.Extensions;
			if (extensions != null)
			{
				FeatureExtensionsSetter.SetExtensions(item, Enumerable.ToList(Enumerable.Select(extensions, (int index) => GetValue(feature, index))));
			}
			int[] fieldIndexes = _featureData.FieldIndexes;
			if (fieldIndexes != null)
			{
				FeatureSortValuesSetter.SetSortValues(item, Enumerable.ToArray(Enumerable.Select(fieldIndexes, (int index) => GetValue(feature, index))));
			}
		}

		/// <summary>
		/// An index of -1 gives null without reading the row; null-like values also give null.
		/// </summary>
		private object GetValue(Feature a, int b)
		{
			if (b == -1)
			{
				return null;
			}
			object c = RowValueReader2.GetValue(a, b);
			if (SingletonHolder4236.IsNull(c))
			{
				return null;
			}
			// The field definition is read from the options source so a DateTime can be converted
			// according to the field's recorded kind.
			IFieldDefinition d = FieldReader.GetField(OptionsSourceGetter.GetSource(_options), b);
			if (c is DateTime dateTime)
			{
				return DateTimeConverter.Convert(dateTime, FieldMetadataReader.GetKind(d));
			}
			// DateOnly and TimeOnly values are turned into text; DateTimeOffset uses its default
			// ToString, which follows the current culture.
			if (c is DateOnly dateOnly)
			{
				return DateOnlyFormatter.Format(ref dateOnly);
			}
			if (c is TimeOnly timeOnly)
			{
				return TimeOnlyTextFormatter.Format(ref timeOnly);
			}
			if (c is DateTimeOffset dateTimeOffset)
			{
				return dateTimeOffset.ToString();
			}
			return c;
		}

		/// <summary>
		/// Null points, which CreatePoint returns for empty geometry, are ignored, so callers can
		/// pass its result directly.
		/// </summary>
		private void SetTime(GpxPointBase a, Feature b)
		{
			if (a == null)
			{
				return;
			}
			int c = _featureData.TimeFieldIndex;
			// With no time field, the time is set to TimeDefaults.Empty only when the time option
			// is enabled; otherwise it is left unset.
			if (c < 0)
			{
				if (OptionsTimeFlag.IsEnabled(_options))
				{
					PointTimeSetter.SetTime(a, new DateTime?(TimeDefaults.Empty));
				}
				return;
			}
			object value = RowValueReader2.GetValue(b, c);
			// The raw field value is converted by TimeValueConverter, which receives this exporter
			// along with the value.
			PointTimeSetter.SetTime(a, TimeValueConverter.Convert(this, value));
		}
	}
}
