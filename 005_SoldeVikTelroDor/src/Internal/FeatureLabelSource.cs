/*
 * Fills a numeric field on each feature of one layer with an angle taken from the nearest polyline
 * of a second layer. FeatureLabelSource holds the settings and hands them to LabelAngleProcessor.
 * That processor's constructor resolves both feature classes, decides whether line geometry must
 * be projected into the evaluated layer's spatial reference, and builds a quadtree of line
 * bounding boxes keyed by object ID. For each feature handed to ApplyGeometry, FindNearestLine
 * picks either an intersecting line or the geodesically closest line within the optional search
 * distance. GetAngle turns that line into a segment angle, which ApplyGeometry treats as radians,
 * converts to degrees, rotates and stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FeatureLabelSource : FeatureOperation
    {
        private readonly FeatureSource _srSelector;
        private readonly FeatureSource _lineLayer;
        private readonly int _fieldIndex;
        /// <summary>
        /// Null means no limit: the search then starts from every indexed line, and the final
        /// distance check never rejects a result.
        /// </summary>
        private readonly double? _maxSearchDistance;
        /// <summary>
        /// Degrees added after any geographic conversion, followed by a single 360-degree wrap.
        /// </summary>
        private readonly double _angleToAddToResult;
        private readonly RotationStyle _rotationStyle;
        private readonly bool _lineSelectedOnly;

        /// <summary>
        /// Create an operation to calculate a field as angle in a specified field.
        /// </summary>
        /// <param name="srSelector">Layer whose rows will be evaluated; its spatial reference is used for the angles.</param>
        /// <param name="lineLayer">Polyline layer from which to search.</param>
        /// <param name="fieldIndex">Field index to be filled.</param>
        /// <param name="maxSearchDistance">Maximum search distance.</param>
        /// <param name="angleToAddToResult">Constant angle amount to add to the result.</param>
        /// <param name="rotationStyle">Rotation style to convert results to: geographic or arithmetic.</param>
        /// <param name="selectedOnly">Option passed to the base operation for the evaluated layer.</param>
        /// <param name="lineSelectedOnly">Option applied to the query of the polyline layer.</param>
        public FeatureLabelSource(FeatureSource srSelector, FeatureSource lineLayer, int fieldIndex, double? maxSearchDistance, double angleToAddToResult, RotationStyle rotationStyle, bool selectedOnly, bool lineSelectedOnly)
            : base(srSelector, selectedOnly)
        {
            _srSelector = srSelector;
            _lineLayer = lineLayer;
            _fieldIndex = fieldIndex;
            _maxSearchDistance = maxSearchDistance;
            _angleToAddToResult = angleToAddToResult;
            _rotationStyle = rotationStyle;
            _lineSelectedOnly = lineSelectedOnly;
        }

        /// <summary>
        /// A new processor is created per call, so the line index is built again for each
        /// processor.
        /// </summary>
        protected override FeatureProcessor CreateProcessor(ICancelTracker cancelTracker)
        {
            return new LabelAngleProcessor(this, cancelTracker);
        }

        /// <summary>
        /// Opens a cursor over the polyline layer, limited to its selection when lineSelectedOnly
        /// was set. Total receives the row count that BuildIndex uses to stop early on an empty
        /// layer.
        /// </summary>
        private RowCursor GetCursor(ICancelTracker cancelTracker, out long total)
        {
            FeatureQuery query = new FeatureQuery();
            query.Source = _lineLayer;
            query.UseSelection = _lineSelectedOnly;
            return query.OpenCursor(cancelTracker, out total);
        }

        private sealed class LabelAngleProcessor : FeatureProcessor
        {
            private readonly FeatureLabelSource _owner;
            private readonly GeodesicMeasurer _measurer;
            private readonly bool _needsProjection;
            private readonly FeatureClass _lineClass;
            private readonly double? _maxSearchDistance;
            /// <summary>
            /// Quadtree of line bounding boxes in the evaluated layer's spatial reference, each
            /// item carrying the line's object ID. It is null when the line layer has no extent or
            /// no rows, and then FindNearestLine finds nothing.
            /// </summary>
            private readonly QuadTreeNode<SegmentItem> _index;
            private readonly FeatureGeometryReader _geometryReader;
            private readonly SpatialReference _spatialReference;
            private readonly ICancelTracker _cancelTracker;

            public LabelAngleProcessor(FeatureOperation operation, ICancelTracker cancelTracker)
                : base(operation)
            {
                _owner = (FeatureLabelSource)operation;
                _maxSearchDistance = _owner._maxSearchDistance;
                FeatureSource targetSource = _owner._srSelector;
                FeatureSource lineSource = _owner._lineLayer;
                _lineClass = FeatureClassResolver2.GetFeatureClass(lineSource);
                _spatialReference = FeatureClassResolver2.GetFeatureClass(targetSource).GetDefinition().GetSpatialReference();
                _measurer = new GeodesicMeasurer(_spatialReference, false);
                // The spatial references are compared so that line extents and geometries are
                // projected only when they differ; otherwise the reader gets no target spatial
                // reference.
                _needsProjection = !SpatialReference.AreEqual(_spatialReference, _lineClass.GetDefinition().GetSpatialReference(), false, false);
                _geometryReader = new FeatureGeometryReader(_lineClass, _needsProjection ? _spatialReference : null, true);
                // BuildIndex reads _lineClass, _needsProjection and _spatialReference, so it must
                // run after they are set.
                _index = BuildIndex();
                _cancelTracker = cancelTracker;
            }

            protected override void ApplyGeometry(Feature feature, int index, Geometry geometry)
            {
                // A null angle (empty geometry or no line found) leaves the field untouched and
                // skips Store.
                double? angle = GetAngle(geometry);
                if (!angle.HasValue)
                    return;

                // Converts radians to degrees, then folds the value once into 0–360; for example
                // -0.5 rad gives -28.65, then 331.35.
                angle = angle * 57.29577951308232;
                if (angle < 0)
                    angle = angle + 360;
                else if (angle > 360)
                    angle = angle - 360;

                // Geographic style counts clockwise from north, which is 90 minus the arithmetic
                // angle, modulo 360: 30 gives 60, 120 gives 330, 200 gives 250, and 300 gives 150.
                if (_owner._rotationStyle == RotationStyle.GEOGRAPHIC)
                {
                    if (angle >= 0 && angle <= 90)
                        angle = 90 - angle;
                    else if (angle > 90 && angle <= 180)
                        angle = (90 - angle) + 360;
                    else if (angle > 180 && angle <= 270)
                        angle = (270 - angle) + 180;
                    else if (angle > 270 && angle <= 360)
                        angle = (180 - angle) + 270;

                    if (angle > 360)
                        angle = angle - 360;
                }

                // The constant offset is applied last and wrapped by one 360 step, so 350 plus 20
                // gives 10.
                angle = angle + _owner._angleToAddToResult;
                if (angle < 0)
                    angle = angle + 360;
                else if (angle > 360)
                    angle = angle - 360;

                SetValue(feature, angle);
            }

            private double? GetAngle(Geometry geometry)
            {
                if (InstanceHolder27611.IsNullOrEmpty(geometry))
                    return null;

                GeometryMeasure measure = new GeometryMeasure();
                measure.Geometry = geometry;
                // For a point, its X and Y are kept in Tolerance and Resolution. When the point
                // touches a line, FindNearestLine returns this same measure, and those values
                // rebuild the point below.
                if (geometry is MapPoint location) { measure.Tolerance = location.X; measure.Resolution = location.Y; }

                GeometryMeasure nearest;
                int segmentIndex;
                double distance;
                Polyline line = FindNearestLine(geometry, measure, out nearest, out segmentIndex, out distance);
                if (line == null)
                    return null;

                // A line at some distance uses the angle of the segment that FindHalfLengthSegment
                // chose.
                if (distance != 0)
                    return GeometryHelper.GetSegmentAngle(line, segmentIndex);

                // The feature touches the line, so look for an interior vertex, neither first nor
                // last, that equals the point.
                MapPoint nearestPoint = MapPointBuilderEx.CreateMapPoint(nearest.Tolerance, nearest.Resolution, line.SpatialReference);
                MapPoint[] points = line.Points.ToArray();
                int i = 1;
                int count = points.Length - 1;
                while (i < count)
                {
                    if (nearestPoint.IsEqual(points[i]))
                        break;
                    i++;
                }

                // No interior vertex matched, so the chosen segment's angle is used.
                if (i == count)
                    return GeometryHelper.GetSegmentAngle(line, segmentIndex);

                // On an interior vertex i, the angles of segments i-1 and i are averaged; for
                // example 0.2 and 0.6 give 0.4.
                return (GeometryHelper.GetSegmentAngle(line, i - 1) + GeometryHelper.GetSegmentAngle(line, i)) / 2d;
            }

            /// <summary>
            /// Returns the chosen polyline together with its segment index, the measure of the
            /// nearest geometry and the distance. A distance of 0 means the feature intersects the
            /// line.
            /// </summary>
            private Polyline FindNearestLine(Geometry geometry, GeometryMeasure measure, out GeometryMeasure nearest, out int segmentIndex, out double distance)
            {
                nearest = null;
                segmentIndex = -1;
                int nearestId = -1;
                distance = 0d;

                if (_index == null)
                    return null;

                double maxDistance = _maxSearchDistance.HasValue ? _maxSearchDistance.Value : double.MaxValue;
                IList<SegmentItem> candidates;
                double expansion = 0d;
                Envelope envelope;

                // With a limit, the candidates are only lines whose indexed boxes fall in the
                // feature's box padded by the XY tolerance and grown by the limit. Without one,
                // every indexed line is a candidate.
                if (_maxSearchDistance.HasValue)
                {
                    expansion = maxDistance;
                    envelope = GeometryHelper.PadEnvelope(geometry, _spatialReference.XYTolerance);
                    envelope = envelope.Expand(expansion, expansion, false);
                    candidates = _index.QueryRange(SoldeVik.TelroDor.Internal.GeometryConverter.ToBoundingBox(envelope)).ToList();
                }
                else
                {
                    candidates = _index.AllItems.ToList();
                }

                if (candidates.Count == 0)
                    return null;

                distance = double.MaxValue;
                HashSet<int> visited = new HashSet<int>();

                for (int m = 0; m < candidates.Count; m++)
                {
                    _cancelTracker.ThrowIfCancellationRequested();
                    SegmentItem item = candidates[m];
                    Geometry lineGeometry = _geometryReader.GetGeometry(item.Index);
                    if (InstanceHolder27611.IsNullOrEmpty(lineGeometry) || !(lineGeometry is Polyline))
                        continue;

                    // A failing Disjoint call counts as disjoint, so the line is still judged by
                    // distance.
                    bool disjoint = true;
                    try
                    {
                        disjoint = GeometryEngine.Instance.Disjoint(geometry, lineGeometry);
                    }
                    catch
                    {
                    }

                    // The first intersecting candidate, in query order, ends the search at
                    // distance 0, with the feature's own measure as nearest. A negative segment
                    // index from FindHalfLengthSegment yields no line.
                    if (!disjoint)
                    {
                        distance = 0d;
                        nearestId = item.Index;
                        segmentIndex = GeometryHelper.FindHalfLengthSegment(geometry, lineGeometry as Polyline);
                        if (segmentIndex < 0)
                            return null;

                        nearest = measure;
                        return _geometryReader.GetGeometry(nearestId) as Polyline;
                    }

                    // Lines measured here are remembered so the second pass skips them.
                    if (!visited.Contains(item.Index))
                        visited.Add(item.Index);

                    // The distance is geodesic. A line replaces the current best only if it is
                    // strictly closer and within the limit, so ties keep the earlier candidate.
                    GeometryMeasure lineMeasure = _measurer.ToGeodesicGeometry(lineGeometry, false);
                    if (lineMeasure != null)
                    {
                        double lineDistance = measure.DistanceToPolyline(_measurer, lineMeasure as PolylineMeasure);
                        if (distance > lineDistance && lineDistance <= maxDistance)
                        {
                            distance = lineDistance;
                            segmentIndex = GeometryHelper.FindHalfLengthSegment(geometry, lineGeometry as Polyline);
                            nearestId = item.Index;
                            nearest = lineMeasure;
                        }
                    }
                }

                // Second pass: re-query a window grown by the best distance found so far and
                // measure only unseen lines, using the same closest-within-limit rule.
                expansion = distance;
                envelope = GeometryHelper.PadEnvelope(geometry, _spatialReference.XYTolerance);
                envelope = envelope.Expand(expansion, expansion, false);
                candidates = _index.QueryRange(SoldeVik.TelroDor.Internal.GeometryConverter.ToBoundingBox(envelope)).ToList();

                for (int t = 0; t < candidates.Count; t++)
                {
                    _cancelTracker.ThrowIfCancellationRequested();
                    SegmentItem item = candidates[t];
                    if (visited.Contains(item.Index))
                        continue;

                    Geometry lineGeometry = _geometryReader.GetGeometry(item.Index);
                    if (InstanceHolder27611.IsNullOrEmpty(lineGeometry) || !(lineGeometry is Polyline))
                        continue;

                    GeometryMeasure lineMeasure = _measurer.ToGeodesicGeometry(lineGeometry, false);
                    if (lineMeasure != null)
                    {
                        double lineDistance = measure.DistanceToPolyline(_measurer, lineMeasure as PolylineMeasure);
                        if (distance > lineDistance && lineDistance <= maxDistance)
                        {
                            distance = lineDistance;
                            segmentIndex = GeometryHelper.FindHalfLengthSegment(geometry, lineGeometry as Polyline);
                            nearestId = item.Index;
                            nearest = lineMeasure;
                        }
                    }
                }

                // With a limit, a distance still above it means no line, for example
                // double.MaxValue when nothing qualified. The nullable comparison is false when no
                // limit is set.
                if (distance > _maxSearchDistance)
                    return null;

                // The winner is read again by object ID through the same reader, so it is
                // projected the same way as the measured copy.
                return _geometryReader.GetGeometry(nearestId) as Polyline;
            }

            private QuadTreeNode<SegmentItem> BuildIndex()
            {
                // The index covers the line class extent, projected when needed; an empty extent
                // means no index at all.
                Envelope extent = _lineClass.GetExtent();
                if (InstanceHolder27611.IsNullOrEmpty(extent))
                    return null;

                if (_needsProjection)
                    extent = GeometryExtensions.ProjectTo<Envelope>(extent, _spatialReference);

                long count;
                RowCursor cursor = _owner.GetCursor(_cancelTracker, out count);
                try
                {
                    // A line layer, or selection, with no rows gives no index.
                    if (count == 0L)
                        return null;

                    List<SegmentItem> items = new List<SegmentItem>();
                    while (cursor.MoveNext())
                    {
                        Feature feature = cursor.Current as Feature;
                        Geometry shape = feature.GetShape();
                        if (InstanceHolder27611.IsNullOrEmpty(shape))
                            continue;

                        Envelope bounds = shape.Extent;
                        // Boxes are projected into the evaluated layer's spatial reference so they
                        // match the query envelopes built in FindNearestLine.
                        if (_needsProjection)
                            bounds = GeometryExtensions.ProjectTo<Envelope>(bounds, _spatialReference);

                        if (bounds.IsEmpty)
                            continue;

                        SegmentItem item = new SegmentItem();
                        item.Geometry = SoldeVik.TelroDor.Internal.GeometryConverter.ToBoundingBox(bounds);
                        // The object ID is kept so the geometry reader can fetch the full line
                        // later.
                        item.Index = (int)feature.GetObjectID();
                        items.Add(item);
                    }

                    QuadTreeNode<SegmentItem> index = new QuadTreeNode<SegmentItem>(SoldeVik.TelroDor.Internal.GeometryConverter.ToBoundingBox(extent), _spatialReference.XYTolerance);
                    for (int k = 0; k < items.Count; k++)
                        index.Insert(items[k]);

                    return index;
                }
                finally
                {
                    // The cursor is disposed on every exit, including the early return for zero
                    // rows.
                    if (cursor != null)
                        cursor.Dispose();
                }
            }

            private void SetValue(Feature feature, double? angle)
            {
                // A null angle writes DBNull. Each feature is stored one at a time as soon as its
                // value is set.
                feature[_owner._fieldIndex] = angle.HasValue ? (object)angle.Value : DBNull.Value;
                feature.Store();
            }
        }
    }
}
