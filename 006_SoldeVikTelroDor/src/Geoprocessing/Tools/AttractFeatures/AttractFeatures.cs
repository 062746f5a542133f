/*
 * Moves a point, multipoint, polyline or polygon by a single X/Y offset so that it meets the
 * nearest line feature within a search or attraction distance. The constructor builds a lookup
 * from OCID to target geometry, and the spatial tree supplied by the props is searched by bounds
 * to find candidate lines. A call to CreateGeometry parses the input, dispatches on geometry type
 * and stores the result. The JSON or WKB getters then read that stored result, so CreateGeometry
 * must run first. For each type the offset comes from GetTargetPolyline, which picks the target
 * and measures the gap, and from CalculateVertexShift, which handles shapes that already cross the
 * target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ArcGIS.Core.Geometry;

using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.AttractFeatures
{
    /// <summary>
    /// Each instance holds one set of targets and one spatial reference, and keeps only the output
    /// of the latest CreateGeometry call.
    /// </summary>
    public class AttractFeatures
    {
        private readonly IGPCancelTracker _tracker;
        protected SpatialReference _spatialReference = null;
        protected GeometryManipulator _geometryManipulator = null;
        /// <summary>
        /// Spatial index of target segments; each hit's Oid is the key used to look up the full
        /// line in _geometriesToSnapTo.
        /// </summary>
        private NodeList<SegmentNode> _featuresToSnapTo;
        private GeodesicSolver _geodesicSolver;
        private double _searchRadius;
        /// <summary>
        /// When null or negative, the search box keeps growing until something is found; when zero
        /// or more, it is a hard cap on both the search box and the accepted distance.
        /// </summary>
        private double? _attractionDistance;
        /// <summary>
        /// Allows shapes that already touch or overlap a target to be shifted by vertex instead of
        /// being left where they are.
        /// </summary>
        private bool _snapCoincidentVertices;
        /// <summary>
        /// Result of the latest CreateGeometry call; it stays null until one has run.
        /// </summary>
        private Geometry outputGeometry;
        /// <summary>
        /// Keyed by OCID; every Oid the tree can return must be present here, or the lookups in
        /// GetTargetPolyline throw KeyNotFoundException.
        /// </summary>
        private Dictionary<int, Geometry> _geometriesToSnapTo = new Dictionary<int, Geometry>();

        public AttractFeatures(AttractFeaturesProps props, IGPCancelTracker tracker)
        {
            _tracker = tracker;

            _spatialReference = SpatialReferenceResolver.Resolve(props.SpatialReference, true);

            _geodesicSolver = new GeodesicSolver(_spatialReference, false);

            _geometryManipulator = new GeometryManipulator(_spatialReference, props.HasM,
                props.HasZ);

            // For creating tree
            _featuresToSnapTo = props.Tree;
            _searchRadius = props.Expansion;
            _attractionDistance = props.MaxDistance;

            var ocidList = props.OidBaseLine;
            var geometryList = props.ShapeBaseLine;

            // Zip pairs OCIDs and JSON strings by position and stops at the shorter list; a
            // repeated OCID makes Dictionary.Add throw.
            foreach (var item in ocidList.Zip(geometryList, (b, k) => new {ocid = b, geometry = k}))
            {
                _geometriesToSnapTo.Add(item.ocid, GeometryJsonExtensions.FromJson<Geometry>(item.geometry));
            }

            _snapCoincidentVertices = props.BaselineCrossing;
        }

        public string GetOutputGeometryJSON()
        {
            return GeometryJsonExtensions.ToJson(outputGeometry);
        }

        public byte[] GetOutputGeometryWKB()
        {
            // Any exception from WKB conversion, including one caused by no CreateGeometry call
            // having been made yet, is swallowed, and the method returns null.
            try
            {
                return GeometryWkbExtensions.ToWkb(outputGeometry);
            }
            catch
            {
            }

            return null;
        }

        public void CreateGeometry(string inputGeometryJSON)
        {
            var inputGeometry = GeometryJsonExtensions.FromJson<Geometry>(inputGeometryJSON);
            outputGeometry = CreateOutputGeometry(inputGeometry);
        }

        public void CreateGeometry(byte[] inputGeometryWKB)
        {
            var inputGeometry = GeometryWkbExtensions.FromWkb<Geometry>(inputGeometryWKB, _spatialReference);
            outputGeometry = CreateOutputGeometry(inputGeometry);
        }

        private Geometry CreateOutputGeometry(Geometry inputGeometry)
        {
            // Without a tree there is nothing to attract to, so a copy of the input is returned
            // unchanged.
            var tree = _featuresToSnapTo;
            if (tree == null)
                return inputGeometry.Clone();

            switch (inputGeometry.GeometryType)
            {
                case GeometryType.Polyline:
                    return GenerateAttractedPolyline(tree, inputGeometry);
                case GeometryType.Polygon:
                    return GenerateAttractedPolygon(tree, inputGeometry);
                case GeometryType.Multipoint:
                    return GenerateAttractedMultipoint(tree, inputGeometry);
                case GeometryType.Point:
                    return GenerateAttractedPoint(tree, inputGeometry);
            }

            // Envelopes and any other geometry types produce a null output.
            return null;
        }

        protected Geometry GetExteriorRing(Geometry geometry)
        {
            // Only Parts[0] of a polygon becomes the ring; holes and further parts are ignored by
            // the callers that compare with or measure from this line.
            if (geometry.GeometryType == GeometryType.Polygon)
                return PolylineBuilderEx.CreatePolyline(((Polygon) geometry).Parts[0],
                    geometry.SpatialReference);
            else
                return geometry;
        }

        /// <summary>
        /// CalculateDistance returns the X offset in distance and the Y offset in lastAngle, and
        /// both are passed on to AttractPoint as the shift.
        /// </summary>
        private Geometry GenerateAttractedPoint(NodeList<SegmentNode> tree, Geometry feature)
        {
            double distance;
            double lastAngle;
            CalculateDistance(tree, feature, out distance, out lastAngle);

            // An offset of exactly (0,0) means no target was found, the shape is in contact with
            // the target, or the target is out of range; the input is returned as a copy.
            if (distance == 0 && lastAngle == 0)
                return feature.Clone();

            return _geometryManipulator.MovePoint((MapPoint)feature, distance, lastAngle);
        }

        private Geometry GenerateAttractedPolyline(NodeList<SegmentNode> tree, Geometry feature)
        {
            double distance;
            double lastAngle;
            // The shift is measured on a simplified clone, and that same clone is what gets moved,
            // so the output is simplified while an unshifted result stays the original input.
            var clonedGeometry = GeometryCloner.SimplifyGeometryEx(GeometryCloner.Clone(feature, true), true);
            // Here distance and lastAngle receive dx and dy from the closest part across all parts
            // of the line.
            CalculateMultipartShift(tree, clonedGeometry, out distance, out lastAngle);

            if (distance == 0 && lastAngle == 0)
                return feature.Clone();

            return _geometryManipulator.MovePolyline((Polyline)clonedGeometry, distance, lastAngle);
        }

        private bool CheckMultipart(Geometry? geometry)
        {
            return geometry is Multipart multipart && multipart.PartCount > 1;
        }

        private Geometry GenerateAttractedMultipoint(NodeList<SegmentNode> tree, Geometry geometry)
        {
            double distance;
            double lastAngle;
            CalculateDistance(tree, geometry, out distance, out lastAngle);

            if (distance == 0 && lastAngle == 0)
                return geometry.Clone();

            return _geometryManipulator.MoveMultipoint((Multipoint)geometry, distance, lastAngle);
        }

        private static Geometry CloneOutputGeometry(Geometry clonedGeometry)
        {
            Geometry res = default;

            using (var buffer = new PolygonResultBuffer())
            {
                var options = new QueryOptions();
                options.GeometryType = clonedGeometry.GeometryType;
                options.SpatialReference = clonedGeometry.SpatialReference;
                options.Extent = clonedGeometry.Extent;
                options.Tolerance = 1.0;
                buffer.WriteQuery(options);
                buffer.WriteGeometries(new[] { clonedGeometry });
                res = GeometryCloner.SimplifyGeometryEx(buffer.ReadPolygon(), true);
            }

            return res;
        }

        private Geometry GenerateAttractedPolygon(NodeList<SegmentNode> tree, Geometry geometry)
        {
            double distance;
            double lastAngle;
            // Same pattern as the polyline case: measure and move a simplified clone, or return
            // the untouched original when the offset is zero.
            var clonedGeometry = GeometryCloner.SimplifyGeometryEx(GeometryCloner.Clone(geometry, true), true);
            CalculateMultipartShift(tree, clonedGeometry, out distance, out lastAngle);

            if (distance == 0 && lastAngle == 0)
                return geometry.Clone();

            return _geometryManipulator.MovePolygon((Polygon)clonedGeometry, distance, lastAngle);
        }

        /// <summary>
        /// Distance reported through the out parameter: 0 when the source touches the target, -1
        /// when they overlap or cross, and otherwise the measured gap to the nearest target. A null
        /// return means no target qualified, the source's exterior ring equals the target, or the
        /// attraction cap was exceeded.
        /// </summary>
        protected Polyline GetTargetPolyline(NodeList<SegmentNode> tree, Geometry geometry, ShapeMeasure sourcePoint,
            out ShapeMeasure targetPoint, out int targetSegment, out double distance, out bool targetContactsWithSource)
        {
            var oid = -1;
            double sourceX = 0.0;
            double sourceY = 0.0;

            targetPoint = null;
            targetSegment = -1;
            distance = 0;
            targetContactsWithSource = false;

            var type = geometry.GeometryType;
            var isPoint = type == GeometryType.Point || type == GeometryType.Multipoint;

            var exteriorRing = GetExteriorRing(geometry);
            // Used as a ratio: each pass scales the box by 1.2. For example, 100×50 becomes
            // 120×60, then 144×72, until the tree returns at least one segment.
            var searchRadius = 1.2;
            // The starting box is the source extent widened by the search radius; the first loop
            // pass enlarges it again before searching.
            var envelope = EnvelopeBuilderEx.CreateEnvelope(GeoUtils.GetExtent(geometry, _searchRadius));

            List<SegmentNode> features;
            do
            {
                if (_attractionDistance.HasValue && _attractionDistance.Value >= 0)
                {
                    var attractionDistance = _attractionDistance.Value;
                    // With an attraction distance the box is rebuilt from the extent on every pass
                    // and grown by a fixed amount, and an empty result returns null below, so this
                    // branch runs the loop only once.
                    envelope = EnvelopeBuilderEx.CreateEnvelope(geometry.Extent);
                    envelope = envelope.Expand(attractionDistance, attractionDistance, false);
                }
                else
                {
                    envelope = envelope.Expand(searchRadius, searchRadius, true);
                }

                features = tree.Query(new EnvelopeBounds(envelope));

                if (_attractionDistance.HasValue && _attractionDistance.Value >= 0 && features.Count == 0)
                    return null;
            } while (features.Count == 0);

            // Starting at MaxValue guarantees that the first measured candidate replaces it.
            distance = double.MaxValue;
            var checkedFeatures = new HashSet<int>();
            int closestVertex = -1, closestSegment = -1;

            for (var i = 0; i < features.Count; i++)
            {
                var feature = features[i];
                var polyline = _geometriesToSnapTo[feature.Index] as Polyline;

                var touchesTarget = false;
                var disjoint = true;
                try
                {
                    // Touches or Disjoint can throw on some geometry pairs; the exception is
                    // ignored and the defaults (not touching, disjoint) stand.
                    touchesTarget = GeometryEngine.Instance.Touches(geometry, polyline);
                }
                catch
                {
                }

                if (!touchesTarget)
                {
                    try
                    {
                        disjoint = GeometryEngine.Instance.Disjoint(geometry, polyline);
                    }
                    catch
                    {
                    }
                }

                if (touchesTarget || !disjoint)
                {
                    // A source whose exterior ring is exactly the target line is left alone.
                    if (GeometryEngine.Instance.Equals(exteriorRing, polyline))
                        return null;

                    targetContactsWithSource = true;
                    // Contact ends the search at once: 0 marks touching and -1 marks overlap,
                    // while targetPoint stays null.
                    distance = touchesTarget ? 0 : -1;
                    oid = feature.Index;
                    // Points, multipoints and polylines return the contacted line directly;
                    // polygons also need the index of the shared segment and give up if none is
                    // found.
                    if (!(geometry is Polygon))
                        return polyline;
                    targetSegment = GeoUtils.GetInternalSegmentNumber(geometry, polyline);
                    if (targetSegment < 0)
                        return null;
                    break;
                }

                // Features measured here are recorded so the second pass below does not measure
                // them again.
                if (!checkedFeatures.Contains(feature.Index))
                    checkedFeatures.Add(feature.Index);

                var nearestCoordinate = _geodesicSolver.ConvertGeometry(polyline, false);
                // Point-like sources use a geodesic distance to the line; other sources use
                // GetDistance, which also reports the closest vertex and segment through the ref
                // arguments.
                var candidateDistance =
                    isPoint
                        ? sourcePoint.DistanceTo(_geodesicSolver, nearestCoordinate as PolylineMeasure)
                        : GeodesicSolver.ComputeNearestPoints(sourcePoint, nearestCoordinate, ref closestVertex, ref closestSegment);

                if (distance > candidateDistance)
                {
                    distance = candidateDistance;
                    targetSegment = closestSegment;
                    oid = feature.Index;
                    targetPoint = nearestCoordinate;
                    sourceX = sourcePoint.Measure;
                    sourceY = sourcePoint.Offset;
                }
            }

            // Second pass: a line outside the first box may still be nearer than the best
            // candidate so far. If the best distance is 7, the source extent is grown by 7 on each
            // side and only unmeasured hits are tested.
            var searchDistance = distance;
            envelope = EnvelopeBuilderEx.CreateEnvelope(geometry.Extent);
            envelope = envelope.Expand(searchDistance, searchDistance, false);
            features = tree.Query(new EnvelopeBounds(envelope));

            for (var i = 0; i < features.Count; i++)
            {
                var feature = features[i];
                if (checkedFeatures.Contains(feature.Index))
                    continue;

                var nearestCoordinate = _geodesicSolver.ConvertGeometry(_geometriesToSnapTo[feature.Index], false);
                var candidateDistance =
                    isPoint
                        ? sourcePoint.DistanceTo(_geodesicSolver, nearestCoordinate as PolylineMeasure)
                        : GeodesicSolver.ComputeNearestPoints(sourcePoint, nearestCoordinate, ref closestVertex, ref closestSegment);

                if (distance > candidateDistance)
                {
                    distance = candidateDistance;
                    targetSegment = closestSegment;
                    oid = feature.Index;
                    targetPoint = nearestCoordinate;
                    sourceX = sourcePoint.Measure;
                    sourceY = sourcePoint.Offset;
                }
            }

            if (oid < 0)
                return null;

            // The attraction cap applies to the final best distance, even when that target came
            // from the second pass.
            if (_attractionDistance.HasValue && _attractionDistance.Value >= 0
                                             && distance > _attractionDistance.Value)
                return null;

            var polylineAtPoint = _geometriesToSnapTo[oid] as Polyline;
            // Writes back the X and Y captured when the winning candidate was recorded, so callers
            // read the source position that matches targetPoint.
            sourcePoint.Measure = sourceX;
            sourcePoint.Offset = sourceY;

            return polylineAtPoint;
        }

        /// <summary>
        /// The shift goes out as an X offset in distance and a Y offset in lastAngle; (0,0) means
        /// no move.
        /// </summary>
        private void CalculateDistance(NodeList<SegmentNode> tree, Geometry geometry, out double distance, out double lastAngle)
        {
            distance = 0;
            lastAngle = 0;

            int targetSegment;
            double targetDistance;
            bool targetContactsWithSource;
            ShapeMeasure targetPoint;

            var sourcePoint = CreateSourcePoint(geometry);

            if (geometry.GeometryType == GeometryType.Point)
            {
                GetTargetPolyline(tree, geometry, sourcePoint, out targetPoint, out targetSegment,
                    out targetDistance, out targetContactsWithSource);

                // A point in contact (0 or -1) or with no measured target stays where it is.
                if (targetDistance <= 0 || targetPoint == null)
                    return;

                // The shift carries the source point onto the target point. For example, a source
                // at (10,5) and a target at (12,2) give (2,-3).
                distance = targetPoint.Measure - sourcePoint.Measure;
                lastAngle = targetPoint.Offset - sourcePoint.Offset;
                return;
            }

            var targetPolyline = GetTargetPolyline(tree, geometry, sourcePoint, out targetPoint, out targetSegment,
                out targetDistance, out targetContactsWithSource);

            // An overlapping multipoint is never moved, regardless of _snapCoincidentVertices.
            if (targetDistance < 0)
                return;

            if (targetDistance == 0 && !_snapCoincidentVertices)
                return;

            if (targetPolyline == null)
                return;

            // A touching shape is moved only when its outline actually crosses the target; it is
            // then shifted vertex by vertex.
            if (targetDistance == 0)
            {
                var outline = GetExteriorRing(geometry);
                if (!GeometryEngine.Instance.Crosses(outline, targetPolyline))
                    return;

                CalculateVertexShift(geometry, targetPolyline, sourcePoint.Shape.GetPoints().ToList(),
                    out distance, out lastAngle);
                return;
            }

            var boundary = GetExteriorRing(geometry);
            // A positive gap combined with a crossing outline also uses the vertex-based shift,
            // since a straight point-to-point offset would keep the crossing.
            if (GeometryEngine.Instance.Crosses(boundary, targetPolyline))
            {
                CalculateVertexShift(geometry, targetPolyline, sourcePoint.Shape.GetPoints().ToList(),
                    out distance, out lastAngle);
                return;
            }

            distance = targetPoint.Measure - sourcePoint.Measure;
            lastAngle = targetPoint.Offset - sourcePoint.Offset;
        }

        /// <summary>
        /// Each part is measured on its own against the whole geometry, and the part with the
        /// smallest squared offset supplies dx and dy.
        /// </summary>
        private void CalculateMultipartShift(NodeList<SegmentNode> tree, Geometry geometry, out double dx, out double dy)
        {
            dx = 0;
            dy = 0;

            if (geometry.IsEmpty)
                return;

            var targetSegment = -1;
            var minSquaredDistance = double.MaxValue;
            Polyline closestPolyline = null;
            var overlapsTarget = false;
            var multipart = (Multipart)geometry;
            var partCount = multipart.PartCount;

            for (var part = 0; part < partCount; part++)
            {
                var partPolyline = PolylineBuilderEx.CreatePolyline(multipart.Parts[part], geometry.SpatialReference);
                var sourcePoint = new ShapeMeasure();
                sourcePoint.Shape = partPolyline;

                // Passing the whole geometry means the contact tests and search box use every
                // part, while distances are measured from this part's polyline.
                var targetPolyline = GetTargetPolyline(tree, geometry, sourcePoint, out var targetPoint,
                    out targetSegment, out var distance, out var targetContactsWithSource);

                // Any overlapping part blocks the move when coincident snapping is off.
                if (distance < 0 && !_snapCoincidentVertices)
                {
                    dx = 0;
                    dy = 0;
                    return;
                }

                // A touching part fixes the result at no shift, and because minSquaredDistance
                // becomes 0, no later part can replace it.
                if (distance == 0)
                {
                    dx = 0;
                    dy = 0;
                    minSquaredDistance = 0;
                    closestPolyline = targetPolyline;
                }
                else if (targetPolyline != null)
                {
                    // With coincident snapping on, the first overlapping part stops the loop and
                    // the shift is decided by vertex below.
                    if (distance < 0 && _snapCoincidentVertices)
                    {
                        closestPolyline = targetPolyline;
                        overlapsTarget = true;
                        break;
                    }

                    var partDx = targetPoint.Measure - sourcePoint.Measure;
                    var partDy = targetPoint.Offset - sourcePoint.Offset;
                    // Squared lengths are enough for comparison. Offsets of (3,4) and (1,1) give
                    // 25 and 2, so the second part wins.
                    var squaredDistance = partDx * partDx + partDy * partDy;

                    // Ties keep the earlier part, because only a strictly smaller value replaces
                    // it.
                    if (!(squaredDistance < minSquaredDistance))
                        continue;

                    dx = partDx;
                    dy = partDy;
                    minSquaredDistance = squaredDistance;
                    closestPolyline = targetPolyline;
                }
            }

            if (closestPolyline == null)
            {
                dx = 0;
                dy = 0;
                return;
            }

            if (overlapsTarget)
            {
                var sourceGeometry = geometry;
                // For shapes with more than one part the outline is used, so vertices from all
                // parts are considered together.
                if (CheckMultipart(geometry))
                    sourceGeometry = GetExteriorRing(geometry);

                CalculateVertexShift(sourceGeometry, closestPolyline, sourceGeometry.GetPoints().ToList(),
                    out dx, out dy);
                return;
            }

            // A multipart shape whose chosen shift would still leave its outline crossing the
            // target is recomputed from the outline's vertices.
            if (CheckMultipart(geometry))
            {
                var outline = GetExteriorRing(geometry);
                if (GeometryEngine.Instance.Crosses(outline, closestPolyline))
                    CalculateVertexShift(outline, closestPolyline, outline.GetPoints().ToList(), out dx, out dy);
            }
        }

        /// <summary>
        /// Tries vertices in turn, moving the whole shape by the offset that places one vertex on
        /// the target line, and keeps the first offset that is acceptable. If every vertex is
        /// rejected, it falls back to the nearest projection.
        /// </summary>
        private void CalculateVertexShift(Geometry geometry, Polyline targetPolyline, List<MapPoint> points,
            out double dx, out double dy)
        {
            int vertexIndex;
            var excludedVertices = new HashSet<int>();
            var geometryType = geometry.GeometryType;

            while (true)
            {
                // Reset on each pass so that a break out of the loop never carries a rejected
                // offset forward.
                dx = dy = 0;

                var farthestPoint = FindFarthestPoint(targetPolyline, points, excludedVertices, out vertexIndex);
                if (farthestPoint.IsEmpty || vertexIndex < 0)
                    break;

                dx = farthestPoint.X - points[vertexIndex].X;
                dy = farthestPoint.Y - points[vertexIndex].Y;

                // For a polyline the offset is accepted when the moved line no longer touches the
                // target, or meets it at exactly one point; several contact points reject it.
                if (geometryType == GeometryType.Polyline)
                {
                    var movedPolyline = _geometryManipulator.MovePolyline((Polyline)geometry, dx, dy);
                    if (!GeometryEngine.Instance.Touches(movedPolyline, targetPolyline))
                        return;

                    if (GeometryEngine.Instance.Intersection(movedPolyline, targetPolyline,
                            GeometryDimensionType.EsriGeometry0Dimension).GetPoints().Count() == 1)
                        return;
                }
                else if (geometryType == GeometryType.Polygon)
                {
                    var movedPolygon = _geometryManipulator.MovePolygon((Polygon)geometry, dx, dy);
                    // For a polygon the offset is accepted as soon as the moved polygon no longer
                    // crosses the target.
                    if (!GeometryEngine.Instance.Crosses(movedPolygon, targetPolyline))
                        return;
                }

                // A rejected vertex is excluded, so the next pass picks another vertex, and the
                // loop ends once all of them are used.
                excludedVertices.Add(vertexIndex);
            }

            dx = dy = 0;

            // The fallback uses projections that are not extended past the line's ends, and it
            // leaves no shift if none exists.
            var closestPoint = FindClosestPoint(targetPolyline, points, out vertexIndex);
            if (closestPoint == null || closestPoint.IsEmpty || vertexIndex < 0)
                return;

            dx = closestPoint.X - points[vertexIndex].X;
            dy = closestPoint.Y - points[vertexIndex].Y;
        }

        /// <summary>
        /// Projects every vertex that is not excluded onto the target line, with tangents extended,
        /// and tracks the farthest vertex on each side. The side whose farthest vertex is nearer is
        /// chosen: with a right maximum of 2 and a left maximum of 5, the right vertex is returned.
        /// </summary>
        private MapPoint FindFarthestPoint(Polyline targetLine, List<MapPoint> points, HashSet<int> excludedVertices,
            out int targetVertex)
        {
            targetVertex = -1;

            var maxLeftDistance = double.MinValue;
            var maxRightDistance = double.MinValue;
            var leftIndex = -1;
            var rightIndex = -1;
            // Empty points serve as markers for "no vertex on this side yet"; IsEmpty stays true
            // until a vertex on that side is found.
            var leftPoint = MapPointBuilderEx.CreateMapPoint((SpatialReference)null);
            var rightPoint = MapPointBuilderEx.CreateMapPoint((SpatialReference)null);
            var count = points.Count;

            for (var i = 0; i < count; i++)
            {
                if (excludedVertices.Contains(i))
                    continue;

                var mapPoint = GeometryEngine.Instance.QueryPointAndDistance(targetLine,
                    SegmentExtensionType.ExtendTangents, points[i], AsRatioOrLength.AsRatio,
                    out _, out var distanceFromCurve, out var side);

                // Vertices that are not reported as right-side, including any exactly on the line,
                // are counted on the left.
                if (side == LeftOrRightSide.RightSide)
                {
                    if (distanceFromCurve > maxRightDistance)
                    {
                        maxRightDistance = distanceFromCurve;
                        rightIndex = i;
                        rightPoint = mapPoint.Clone() as MapPoint;
                    }

                    continue;
                }

                if (distanceFromCurve > maxLeftDistance)
                {
                    maxLeftDistance = distanceFromCurve;
                    leftIndex = i;
                    leftPoint = mapPoint.Clone() as MapPoint;
                }
            }

            if (!leftPoint.IsEmpty && !rightPoint.IsEmpty)
            {
                // On equal maxima the left vertex is chosen.
                targetVertex = maxRightDistance < maxLeftDistance ? rightIndex : leftIndex;
                return maxRightDistance < maxLeftDistance ? rightPoint : leftPoint;
            }

            if (!leftPoint.IsEmpty)
            {
                targetVertex = leftIndex;
                return leftPoint;
            }

            if (!rightPoint.IsEmpty)
                targetVertex = rightIndex;

            // When every vertex is excluded, this is the empty marker and targetVertex stays -1,
            // which ends the caller's loop.
            return rightPoint;
        }

        /// <summary>
        /// Gets the closest projection from the source points to the target line.
        /// </summary>
        /// <param name="targetLine">The target line.</param>
        /// <param name="points">The source points.</param>
        /// <param name="targetSegment">The index of the source point whose projection is returned.</param>
        /// <returns>A <see cref="MapPoint"/> representing the point along the line that is closest to the source.</returns>
        private MapPoint FindClosestPoint(Polyline targetLine, List<MapPoint> points, out int targetSegment)
        {
            targetSegment = -1;

            var targetPoints = new List<Tuple<bool, double, MapPoint>>();
            var points2 = points.Count;
            for (var i = 0; i < points2; i++)
            {
                // The value named ratio receives the perpendicular distance from the line; with
                // NoExtension, projections past an end are clamped to that end.
                var mapPoint = GeometryEngine.Instance.QueryPointAndDistance(targetLine,
                    SegmentExtensionType.NoExtension, points[i], AsRatioOrLength.AsRatio,
                    out _, out var ratio, out var side);
                targetPoints.Add(new Tuple<bool, double, MapPoint>(side == LeftOrRightSide.RightSide, ratio, mapPoint));
            }

            var rightPoints = new List<double>();
            var targetRightPoints = new List<MapPoint>();

            // The distances and projected points are split by side into parallel lists, so the
            // same index refers to the same vertex within each side.
            rightPoints.AddRange(from point in targetPoints
                where point.Item1 == true
                select point.Item2);
            targetRightPoints.AddRange(
                from point in targetPoints
                where point.Item1 == true
                select point.Item3);

            var leftPoints = new List<double>();
            var targetLeftPoints = new List<MapPoint>();

            leftPoints.AddRange(from point in targetPoints
                where point.Item1 == false
                select point.Item2);
            targetLeftPoints.AddRange(
                from point in targetPoints
                where point.Item1 == false
                select point.Item3);

            // Keep only shortest perpendiculars to right and left
            if (rightPoints.Count > 0 && leftPoints.Count > 0)
            {
                var minRightValue = MathEx.Min(rightPoints);
                var minLeftValue = MathEx.Min(leftPoints);

                // On equal minima the left side wins.
                if (minRightValue < minLeftValue)
                {
                    var rightIndex = rightPoints.IndexOf(minRightValue);
                    // The source index is recovered by finding the chosen projected point object
                    // in the combined list.
                    targetSegment = targetPoints.FindIndex(b => b.Item3 == targetRightPoints[rightIndex]);
                    return targetRightPoints[rightIndex];
                }
                else
                {
                    var leftIndex = leftPoints.IndexOf(minLeftValue);
                    targetSegment = targetPoints.FindIndex(b => b.Item3 == targetLeftPoints[leftIndex]);
                    return targetLeftPoints[leftIndex];
                }
            }
            else if (rightPoints.Count > 0)
            {
                var index = rightPoints.IndexOf(rightPoints.Min());
                targetSegment = targetPoints.FindIndex(b => b.Item3 == targetRightPoints[index]);
                return targetRightPoints[index];
            }
            else if (leftPoints.Count > 0)
            {
                var index = leftPoints.IndexOf(leftPoints.Min());
                targetSegment = targetPoints.FindIndex(b => b.Item3 == targetLeftPoints[index]);
                return targetLeftPoints[index];
            }

            // Reached only when points is empty.
            return null;
        }

        private ShapeMeasure CreateSourcePoint(Geometry geometry)
        {
            var geometryType = geometry.GeometryType;

            // Any type not listed below keeps a plain measure with default coordinates; only the
            // geometry is set.
            var sourcePoint = new ShapeMeasure();

            switch (geometryType)
            {
                case GeometryType.Point:
                    var mapPoint = (MapPoint)geometry;

                    sourcePoint.Measure = mapPoint.X;
                    sourcePoint.Offset = mapPoint.Y;
                    break;
                case GeometryType.Multipoint:
                    // A multipoint is measured point by point against the target line (its X and Y
                    // are set to its nearest point's by that measure).
                    sourcePoint = new MultipointMeasure();
                    break;
            }

            // For a polygon, measurements run from the first ring as a polyline; other types are
            // measured from the geometry itself.
            sourcePoint.Shape = GetExteriorRing(geometry);

            return sourcePoint;
        }
    }
}
