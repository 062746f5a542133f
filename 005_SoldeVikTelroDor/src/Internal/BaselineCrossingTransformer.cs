/*
 * Computes a single X/Y shift that moves a point, multipoint, polyline or polygon onto the nearest
 * baseline in the supplied index of base segments, and returns a moved copy. BuildAlignedGeometry
 * dispatches by geometry type. Points and multipoints go through GetSnappedDeltaXY. Polylines and
 * polygons are simplified first and go through GetMultipartSnappedDeltaXY, which runs
 * FindNearestPath for each part. When the geometry's footprint crosses the chosen baseline, or the
 * ATTRACT option applies, SnapBaselinePoints searches vertex by vertex for a shift that leaves the
 * geometry touching the baseline without crossing it. A zero shift yields an unmodified clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class BaselineCrossingTransformer : FeatureAligner
    {
        /// <summary>
        /// Backing field for BaselineCrossing; it holds the enum's default value until it is set.
        /// </summary>
        private BaselineCrossingOption baselineCrossing;

        /// <summary>
        /// With the enum's default value, GetSnappedDeltaXY leaves a candidate with a zero buffer
        /// size in place, and GetMultipartSnappedDeltaXY stops at a part with a negative buffer
        /// size. ATTRACT sends those cases toward SnapBaselinePoints instead.
        /// </summary>
        public BaselineCrossingOption BaselineCrossing
        {
            get => baselineCrossing;
            set => baselineCrossing = value;
        }

        protected override Geometry BuildAlignedGeometry(
            SpatialIndex<SegmentItem> baseSegments,
            Geometry candidate,
            SpatialReference spatialReference
        )
        {
            // Without base segments there is nothing to snap to, so the caller still receives an
            // independent copy.
            if (baseSegments == null)
            {
                return candidate.Clone();
            }

            switch (candidate.GeometryType)
            {
                case GeometryType.Point:
                    return SnapPoint(baseSegments, candidate, spatialReference);

                case GeometryType.Multipoint:
                    return SnapMultipoint(baseSegments, candidate, spatialReference);

                case GeometryType.Polyline:
                    return SnapPolyline(baseSegments, candidate, spatialReference);

                case GeometryType.Polygon:
                    return SnapPolygon(baseSegments, candidate, spatialReference);
            }

            // Geometry types other than the four handled above yield null rather than a copy.
            return null;
        }

        /// <summary>
        /// Polygons are reduced to their boundary so that distance queries run against lines. Every
        /// other type is returned as is, and GetReferencePoint stores the result as the measure's
        /// geometry.
        /// </summary>
        protected override Geometry GetFirstPolyline(Geometry candidate)
        {
            if (candidate.GeometryType != GeometryType.Polygon)
            {
                return candidate;
            }

            return GeometryEngine.Instance.Boundary(candidate);
        }

        /// <summary>
        /// The vertices of a geometry.
        /// </summary>
        private static IEnumerable<MapPoint> GetPoints(Geometry geometry)
        {
            switch (geometry)
            {
                case MapPoint point:
                    return new[] { point };
                case Multipoint multipoint:
                    return multipoint.Points;
                case Multipart multipart:
                    return multipart.Points;
                default:
                    // Other geometries contribute no vertices, which leaves SnapBaselinePoints
                    // with an empty list.
                    return Enumerable.Empty<MapPoint>();
            }
        }

        /// <summary>
        /// Moves a polygon so that it touches the nearest baseline.
        /// </summary>
        private Geometry SnapPolygon(
            SpatialIndex<SegmentItem> baseSegments,
            Geometry candidate,
            SpatialReference spatialReference
        )
        {
            // Works on a simplified clone, so the caller's geometry is never altered. The shift is
            // applied to this simplified copy, but an unshifted result is a clone of the original.
            var polygon = GeometryEngine.Instance.SimplifyAsFeature(candidate.Clone(), true);

            GetMultipartSnappedDeltaXY(baseSegments, polygon, out var dx, out var dy);

            if (dx == 0d && dy == 0d)
            {
                return candidate.Clone();
            }

            return GeometryEngine.Instance.Move((Polygon) polygon, dx, dy);
        }

        /// <summary>
        /// Moves a polyline so that it touches the nearest baseline.
        /// </summary>
        private Geometry SnapPolyline(
            SpatialIndex<SegmentItem> baseSegments,
            Geometry candidate,
            SpatialReference spatialReference
        )
        {
            // Handled like SnapPolygon, with the shift applied to the simplified clone.
            var polyline = GeometryEngine.Instance.SimplifyAsFeature(candidate.Clone(), true);

            GetMultipartSnappedDeltaXY(baseSegments, polyline, out var dx, out var dy);

            if (dx == 0d && dy == 0d)
            {
                return candidate.Clone();
            }

            return GeometryEngine.Instance.Move((Polyline) polyline, dx, dy);
        }

        /// <summary>
        /// A multipart geometry with a single part counts as false, so it snaps with its own
        /// vertices rather than with a footprint built by BuildFootprint.
        /// </summary>
        private bool IsMultiPart(Geometry geometry)
        {
            return geometry is Multipart multipart && multipart.PartCount > 1;
        }

        /// <summary>
        /// Moves a point onto the nearest baseline.
        /// </summary>
        private Geometry SnapPoint(
            SpatialIndex<SegmentItem> baseSegments,
            Geometry candidate,
            SpatialReference spatialReference
        )
        {
            // Points and multipoints are not simplified; their shift comes straight from
            // GetSnappedDeltaXY.
            GetSnappedDeltaXY(baseSegments, candidate, out var dx, out var dy);

            if (dx == 0d && dy == 0d)
            {
                return candidate.Clone();
            }

            return GeometryEngine.Instance.Move((MapPoint) candidate, dx, dy);
        }

        /// <summary>
        /// Moves a multipoint onto the nearest baseline.
        /// </summary>
        private Geometry SnapMultipoint(
            SpatialIndex<SegmentItem> baseSegments,
            Geometry candidate,
            SpatialReference spatialReference
        )
        {
            // GetReferencePoint gives a multipoint a fresh measure with no coordinates assigned,
            // so its shift depends on the target point and the crossing checks.
            GetSnappedDeltaXY(baseSegments, candidate, out var dx, out var dy);

            if (dx == 0d && dy == 0d)
            {
                return candidate.Clone();
            }

            return GeometryEngine.Instance.Move((Multipoint) candidate, dx, dy);
        }

        /// <summary>
        /// The accumulator is opened with a query carrying the geometry's type, spatial reference
        /// and Z flag and a tolerance of 1. It is then fed the single geometry, and its result
        /// polygon is simplified and returned as the footprint used in the Crosses tests.
        /// </summary>
        private static Geometry BuildFootprint(Geometry geometry)
        {
            using (var accumulator = new GeometryAccumulator2())
            {
                var query = new GeometryQuery
                {
                    GeometryType = geometry.GeometryType,
                    SpatialReference = geometry.SpatialReference,
                    ReturnZ = geometry.HasZ,
                    Tolerance = 1d
                };

                accumulator.Open(query);
                accumulator.Accumulate(new Geometry[] { geometry });

                return GeometryEngine.Instance.SimplifyAsFeature(accumulator.GetResultPolygon(), true);
            }
        }

        /// <summary>
        /// Calculates the delta X and delta Y that move a single-part geometry onto its baseline.
        /// </summary>
        private void GetSnappedDeltaXY(
            SpatialIndex<SegmentItem> baseSegments,
            Geometry candidate,
            out double deltaX,
            out double deltaY
        )
        {
            deltaX = 0d;
            deltaY = 0d;

            var targetSegmentIndex = -1;
            var bufferSize = 0d;
            // For a point, the reference measure holds X in Tolerance and Y in Resolution; its
            // geometry comes from GetFirstPolyline.
            var from = GetReferencePoint(candidate);
            GeometryMeasure targetPt = null;

            if (candidate.GeometryType == GeometryType.Point)
            {
                FindNearestPath(baseSegments, candidate, from, out targetPt, out targetSegmentIndex,
                    out bufferSize, out _);

                // A point moves only when FindNearestPath reports a positive buffer size and a
                // target. Otherwise both deltas stay zero.
                if (bufferSize <= 0d || targetPt == null)
                {
                    return;
                }

                // The shift is the Tolerance and Resolution difference between target and
                // reference. Example: a point at (10, 20) with a target at (13, 24) gives deltaX 3
                // and deltaY 4.
                deltaX = targetPt.Tolerance - from.Tolerance;
                deltaY = targetPt.Resolution - from.Resolution;
                return;
            }

            var baseline = FindNearestPath(baseSegments, candidate, from, out targetPt,
                out targetSegmentIndex, out bufferSize, out _);

            // For non-point geometries, a negative buffer size always leaves the shift at zero,
            // whatever BaselineCrossing is.
            if (bufferSize < 0d)
            {
                return;
            }

            // A zero buffer size leads to a move only when BaselineCrossing has been set to a
            // non-default value.
            if (bufferSize == 0d)
            {
                if (BaselineCrossing == default(BaselineCrossingOption))
                {
                    return;
                }
            }

            if (baseline == null)
            {
                return;
            }

            // With ATTRACT and a zero buffer size, the geometry moves only if its footprint
            // crosses the baseline. Otherwise the shift stays zero and the nearest-target shift
            // below is not used.
            if (bufferSize == 0d && BaselineCrossing == BaselineCrossingOption.ATTRACT)
            {
                var attractFootprint = BuildFootprint(candidate);

                if (GeometryEngine.Instance.Crosses(attractFootprint, baseline))
                {
                    SnapBaselinePoints(candidate, baseline, GetPoints(from.Geometry).ToList(), out deltaX,
                        out deltaY);
                }

                return;
            }

            // In the remaining cases, a footprint that crosses the baseline calls for the vertex
            // search instead of the plain shift to the target.
            var footprint = BuildFootprint(candidate);

            if (GeometryEngine.Instance.Crosses(footprint, baseline))
            {
                SnapBaselinePoints(candidate, baseline, GetPoints(from.Geometry).ToList(), out deltaX, out deltaY);
                return;
            }

            // No crossing, so the geometry is moved by its reference-to-target offset from
            // FindNearestPath.
            deltaX = targetPt.Tolerance - from.Tolerance;
            deltaY = targetPt.Resolution - from.Resolution;
        }

        /// <summary>
        /// Calculates the delta X and delta Y that move a multipart geometry onto the closest baseline of its parts.
        /// </summary>
        private void GetMultipartSnappedDeltaXY(
            SpatialIndex<SegmentItem> baseSegments,
            Geometry candidate,
            out double deltaX,
            out double deltaY
        )
        {
            deltaX = 0d;
            deltaY = 0d;

            // An empty polygon or polyline after simplification has no parts to test, so the shift
            // is zero.
            if (candidate.IsEmpty)
            {
                return;
            }

            var targetSegmentIndex = -1;
            var closestDistance = double.MaxValue;
            Geometry closestBaseline = null;
            var attracted = false;
            var multipart = (Multipart) candidate;

            // Each part is turned into its own polyline and matched against the baseline. The
            // closest match wins unless a part ends the search early.
            for (int part = 0, partCount = multipart.PartCount; part < partCount; part++)
            {
                var partLine = PolylineBuilderEx.CreatePolyline(multipart.Parts[part], candidate.SpatialReference);
                var from = new GeometryMeasure
                {
                    Geometry = partLine
                };

                var baseline = FindNearestPath(baseSegments, candidate, from, out var targetPt,
                    out targetSegmentIndex, out var bufferSize, out _);

                // With the default option, one part with a negative buffer size cancels the whole
                // shift.
                if (bufferSize < 0d && BaselineCrossing == default(BaselineCrossingOption))
                {
                    deltaX = 0d;
                    deltaY = 0d;
                    return;
                }

                // A part with a zero buffer size resets the shift and sets closestDistance to 0.
                // Because later offsets are compared with a strict less-than, no later part can
                // replace this zero shift, though an ATTRACT break still can.
                if (bufferSize == 0d)
                {
                    deltaX = 0d;
                    deltaY = 0d;
                    closestDistance = 0d;
                    closestBaseline = baseline;
                }
                else if (baseline != null)
                {
                    // Under ATTRACT, the first part with a negative buffer size wins at once and
                    // the final shift comes from SnapBaselinePoints.
                    if (bufferSize < 0d && BaselineCrossing == BaselineCrossingOption.ATTRACT)
                    {
                        closestBaseline = baseline;
                        attracted = true;
                        break;
                    }

                    var offsetX = targetPt.Tolerance - from.Tolerance;
                    var offsetY = targetPt.Resolution - from.Resolution;
                    var squaredDistance = offsetX * offsetX + offsetY * offsetY;

                    // Squared distances are compared, and ties keep the earlier part. Example:
                    // part offsets (3, 4) and (1, 1) give 25 and 2, so the shift becomes (1, 1).
                    if (!(squaredDistance < closestDistance))
                    {
                        continue;
                    }

                    deltaX = offsetX;
                    deltaY = offsetY;
                    closestDistance = squaredDistance;
                    closestBaseline = baseline;
                }
            }

            // No part produced a baseline, so nothing moves.
            if (closestBaseline == null)
            {
                deltaX = 0d;
                deltaY = 0d;
                return;
            }

            if (attracted)
            {
                var snappables = candidate;

                // A geometry with several parts is snapped as one footprint polygon so that all
                // its parts move together.
                if (IsMultiPart(candidate))
                {
                    snappables = BuildFootprint(candidate);
                }

                SnapBaselinePoints(snappables, (Polyline) closestBaseline, GetPoints(snappables).ToList(),
                    out deltaX, out deltaY);
                return;
            }

            // For several parts, a footprint that crosses the closest baseline replaces the
            // nearest-part shift with the vertex search. A single part keeps the shift found in
            // the loop.
            if (IsMultiPart(candidate))
            {
                var footprint = BuildFootprint(candidate);

                if (GeometryEngine.Instance.Crosses(footprint, closestBaseline))
                {
                    SnapBaselinePoints(footprint, (Polyline) closestBaseline, GetPoints(footprint).ToList(),
                        out deltaX, out deltaY);
                }
            }
        }

        /// <summary>
        /// Finds the vertex shift that makes the geometry touch the baseline without crossing it.
        /// </summary>
        private void SnapBaselinePoints(
            Geometry candidate,
            Polyline baseline,
            List<MapPoint> pnts,
            out double deltaX,
            out double deltaY
        )
        {
            int pointIndex;
            // Indices of vertices already tried and rejected, so each pass of the loop tests a new
            // candidate vertex.
            var excluded = new HashSet<int>();
            var geometryType = candidate.GeometryType;

            // Each pass excludes one more index, so the loop ends once ExtendPointOntoLine has no
            // vertex left to offer, or when a shift passes the checks.
            while (true)
            {
                // Deltas are reset on every pass, so breaking out leaves them at zero unless
                // ClipPointToLine supplies a value.
                deltaX = deltaY = 0d;

                var extended = ExtendPointOntoLine(baseline, pnts, excluded, out pointIndex);

                if (extended == null || extended.IsEmpty || pointIndex < 0)
                {
                    break;
                }

                deltaX = extended.X - pnts[pointIndex].X;
                deltaY = extended.Y - pnts[pointIndex].Y;

                // A shifted polyline is accepted if it no longer meets the baseline or meets it in
                // exactly one point.
                if (geometryType == GeometryType.Polyline)
                {
                    var movedPolyline = GeometryEngine.Instance.Move((Polyline) candidate, deltaX, deltaY);

                    if (!GeometryEngine.Instance.Intersects(movedPolyline, baseline))
                    {
                        return;
                    }

                    if (GetPoints(GeometryEngine.Instance
                            .Intersection(movedPolyline, baseline, GeometryDimensionType.EsriGeometry0Dimension))
                            .Count() == 1)
                    {
                        return;
                    }
                }
                else if (geometryType == GeometryType.Polygon)
                {
                    // A shifted polygon is accepted once it no longer crosses the baseline.
                    var movedPolygon = GeometryEngine.Instance.Move((Polygon) candidate, deltaX, deltaY);

                    if (!GeometryEngine.Instance.Crosses(movedPolygon, baseline))
                    {
                        return;
                    }
                }

                // For other geometry types, such as a multipoint, neither check runs, so each
                // vertex is excluded in turn and the result falls back to ClipPointToLine.
                excluded.Add(pointIndex);
            }

            // Fallback: the vertex projection onto the baseline without extending its ends.
            var clipped = ClipPointToLine(baseline, pnts, out pointIndex);

            if (clipped == null)
            {
                return;
            }

            if (clipped.IsEmpty || pointIndex < 0)
            {
                return;
            }

            deltaX = clipped.X - pnts[pointIndex].X;
            deltaY = clipped.Y - pnts[pointIndex].Y;
        }

        /// <summary>
        /// Projects the vertices onto the extended baseline and returns the projection of the farthest vertex
        /// on the side whose farthest vertex is closer.
        /// </summary>
        private MapPoint ExtendPointOntoLine(
            Polyline alignToPolyline,
            List<MapPoint> pnts,
            HashSet<int> excluded,
            out int pointIndex
        )
        {
            pointIndex = -1;

            // Farthest distance seen so far on each side of the extended baseline, and the vertex
            // index and projection where it occurred.
            var largestLeft = double.MinValue;
            var largestRight = double.MinValue;
            var leftIndex = -1;
            var rightIndex = -1;
            MapPoint leftPoint = null;
            MapPoint rightPoint = null;

            for (int index = 0, count = pnts.Count; index < count; index++)
            {
                if (excluded.Contains(index))
                {
                    continue;
                }

                // Extending the baseline's end tangents lets vertices beyond its ends still
                // project onto the baseline's line.
                var projected = GeometryEngine.Instance.QueryPointAndDistance(alignToPolyline,
                    SegmentExtensionType.ExtendTangents, pnts[index], AsRatioOrLength.AsRatio, out _,
                    out var distanceFromCurve, out var side);

                if (side == LeftOrRightSide.RightSide)
                {
                    if (!(distanceFromCurve > largestRight))
                    {
                        continue;
                    }

                    largestRight = distanceFromCurve;
                    rightIndex = index;
                    rightPoint = projected.Clone() as MapPoint;
                    continue;
                }

                // Every vertex not reported on the right side is counted as left.
                if (distanceFromCurve > largestLeft)
                {
                    largestLeft = distanceFromCurve;
                    leftIndex = index;
                    leftPoint = projected.Clone() as MapPoint;
                }
            }

            if (leftPoint != null && !leftPoint.IsEmpty)
            {
                if (rightPoint != null && !rightPoint.IsEmpty)
                {
                    // When vertices lie on both sides, the side with the smaller maximum distance
                    // wins, and ties go to the left. Example: a right maximum of 2 and a left
                    // maximum of 5 select the right vertex, so the shift is 2 units.
                    pointIndex = largestRight < largestLeft ? rightIndex : leftIndex;

                    if (!(largestRight < largestLeft))
                    {
                        return leftPoint;
                    }

                    return rightPoint;
                }
            }

            if (leftPoint != null && !leftPoint.IsEmpty)
            {
                pointIndex = leftIndex;
                return leftPoint;
            }

            if (rightPoint != null && !rightPoint.IsEmpty)
            {
                pointIndex = rightIndex;
                return rightPoint;
            }

            // Reached only when every vertex was excluded or there were none, so this returns null
            // with pointIndex still -1.
            return rightPoint;
        }

        /// <summary>
        /// Projects the vertices onto the baseline without extension and picks the projection to snap to.
        /// </summary>
        private MapPoint ClipPointToLine(Polyline alignToPolyline, List<MapPoint> pnts, out int targetSegmentIndex)
        {
            targetSegmentIndex = -1;

            // Each entry records whether the vertex is on the right side, its distance from the
            // baseline, and its projected point, kept in vertex order.
            var projections = new List<Tuple<bool, double, MapPoint>>();

            for (int index = 0, count = pnts.Count; index < count; index++)
            {
                var projected = GeometryEngine.Instance.QueryPointAndDistance(alignToPolyline,
                    SegmentExtensionType.NoExtension, pnts[index], AsRatioOrLength.AsRatio, out _,
                    out var distanceFromCurve, out var side);

                projections.Add(Tuple.Create(side == LeftOrRightSide.RightSide, distanceFromCurve, projected));
            }

            var rightDistances = new List<double>();
            var leftDistances = new List<double>();
            var rightPoints = new List<MapPoint>();
            var leftPoints = new List<MapPoint>();

            rightDistances.AddRange(projections.Where(item => item.Item1).Select(item => item.Item2));
            rightPoints.AddRange(projections.Where(item => item.Item1).Select(item => item.Item3));
            leftDistances.AddRange(projections.Where(item => !item.Item1).Select(item => item.Item2));
            leftPoints.AddRange(projections.Where(item => !item.Item1).Select(item => item.Item3));

            if (leftDistances.Count > 0 && rightDistances.Count > 0)
            {
                MapPoint targetPoint;
                var largestRight = rightDistances.Max();
                var largestLeft = leftDistances.Max();

                // As in ExtendPointOntoLine, the side whose farthest vertex is nearer supplies the
                // target, and ties go to the left. IndexOf picks the first vertex with that
                // distance.
                if (largestRight < largestLeft)
                {
                    var rightIndex = rightDistances.IndexOf(largestRight);
                    targetPoint = rightPoints[rightIndex];
                }
                else
                {
                    var leftIndex = leftDistances.IndexOf(largestLeft);
                    targetPoint = leftPoints[leftIndex];
                }

                // Projections are located by reference, so the index returned is the position of
                // the chosen vertex in pnts.
                targetSegmentIndex = projections.FindIndex(item => ReferenceEquals(item.Item3, targetPoint));
                return targetPoint;
            }

            // When all vertices lie on one side, the nearest vertex on that side is used instead
            // of the farthest.
            if (rightDistances.Count > 0)
            {
                var nearestIndex = rightDistances.IndexOf(rightDistances.Min());
                var nearestPoint = rightPoints[nearestIndex];

                targetSegmentIndex = projections.FindIndex(item => ReferenceEquals(item.Item3, nearestPoint));
                return nearestPoint;
            }

            if (leftDistances.Count > 0)
            {
                var nearestIndex = leftDistances.IndexOf(leftDistances.Min());
                var endPoint = leftPoints[nearestIndex];

                targetSegmentIndex = projections.FindIndex(item => ReferenceEquals(item.Item3, endPoint));
                return endPoint;
            }

            // Only an empty vertex list gets this far.
            return null;
        }

        private GeometryMeasure GetReferencePoint(Geometry candidate)
        {
            var measure = new GeometryMeasure();
            var geometryType = candidate.GeometryType;

            if (geometryType == GeometryType.Point)
            {
                var point = (MapPoint) candidate;
                measure.Tolerance = point.X;
                measure.Resolution = point.Y;
            }
            else if (geometryType == GeometryType.Multipoint)
            {
                // A multipoint gets a new measure with no coordinates. Only its geometry is filled
                // in below.
                measure = new GeometryMeasure();
            }

            measure.Geometry = GetFirstPolyline(candidate);
            return measure;
        }
    }
}
