/*
 * Computes the shortest distance, and the pair of nearest points, between one line segment and a
 * line, circular arc, elliptic arc or cubic Bezier segment. Both public entry points switch on the
 * other segment's type and call the same private helpers: MeasureDistance keeps only the number,
 * while ComputeExtent keeps the two points. Each helper takes the minimum over a fixed set of
 * candidates. These are the end points of each piece measured against the other, plus, for curves,
 * points where the tangent runs parallel to the line or the point nearest a circle's center.
 * DistanceToSegment, a clamped point-to-segment projection, underlies every helper.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Contains calculations between a line segment and other segments.
/// </summary>
internal sealed class PolylineAnalyzer
{
    /// <summary>
    /// Only GetArcDistance reads this polyline, for its first and last points.
    /// </summary>
    private readonly Polyline _polyline;
    /// <summary>
    /// The end points are cached as plain vectors for DistanceToSegment; GetLineDistance and
    /// GetLineExtent also read them on the other instance.
    /// </summary>
    private Vector2D _start;
    private Vector2D _end;

    /// <summary>Initializes a new instance of the PolylineAnalyzer class.</summary>
    public PolylineAnalyzer(Segment segment)
    {
        _polyline = PolylineBuilderEx.CreatePolyline(segment);
        _start = ToVector(segment.StartPoint);
        _end = ToVector(segment.EndPoint);
    }

    #region Distance

    /// <summary>
    /// Returns the shortest distance between this line and the given segment.
    /// </summary>
    public double MeasureDistance(Segment segment)
    {
        // Circular arcs go to GetArcDistance and other elliptic arcs go to GetEllipticArcDistance.
        // The point outputs are filled but discarded, and any other segment type yields 0.0.
        switch (segment.SegmentType)
        {
            case SegmentType.Line:
                return GetLineDistance(new PolylineAnalyzer(segment));
            case SegmentType.EllipticArc:
                {
                    Vector2D nearest = default;
                    Vector2D other = default;
                    if (((EllipticArcSegment)segment).IsCircular)
                        return GetArcDistance(new ArcSegmentGeometry(segment), out nearest, out other);
                    return GetEllipticArcDistance(new EllipticArcAnalyzer(segment), ref nearest, ref other);
                }
            case SegmentType.Bezier:
                {
                    Vector2D nearest = default;
                    Vector2D other = default;
                    return FindMinimumPoint(new CubicBezierCurve(segment), _start, _end, ref nearest, ref other);
                }
            default:
                return 0.0;
        }
    }

    /// <summary>
    /// Finds the nearest point on this line and the nearest point on the given segment.
    /// </summary>
    public void ComputeExtent(Segment segment, ref Vector2D nearest, ref Vector2D other)
    {
        // For segment types not listed here, nearest and other keep the values passed in.
        switch (segment.SegmentType)
        {
            case SegmentType.Line:
                GetLineExtent(new PolylineAnalyzer(segment), ref nearest, ref other);
                return;
            case SegmentType.EllipticArc:
                if (((EllipticArcSegment)segment).IsCircular)
                    GetArcDistance(new ArcSegmentGeometry(segment), out nearest, out other);
                else
                    GetEllipticArcDistance(new EllipticArcAnalyzer(segment), ref nearest, ref other);
                return;
            case SegmentType.Bezier:
                FindMinimumPoint(new CubicBezierCurve(segment), _start, _end, ref nearest, ref other);
                return;
        }
    }

    #endregion Distance

    #region Helpers

    /// <summary>
    /// Takes the minimum of four end-point-to-segment distances. For example, this line
    /// (0,0)-(10,0) and other (5,3)-(5,8) give 3, 8, √34 and √34, so the result is 3. The closest
    /// point is scratch.
    /// </summary>
    private double GetLineDistance(PolylineAnalyzer other)
    {
        Vector2D closest = default;
        double distance = DistanceToSegment(other._start, _start, _end, ref closest);
        double candidate = DistanceToSegment(other._end, _start, _end, ref closest);
        if (distance > candidate)
            distance = candidate;
        if (distance > (candidate = DistanceToSegment(_start, other._start, other._end, ref closest)))
            distance = candidate;
        if (distance > (candidate = DistanceToSegment(_end, other._start, other._end, ref closest)))
            distance = candidate;
        return distance;
    }

    /// <summary>
    /// Keeps the same order as GetLineDistance. Because the comparisons are strict, a tie keeps the
    /// earlier pair; each winner records which end point was projected and where it landed.
    /// </summary>
    private void GetLineExtent(PolylineAnalyzer other, ref Vector2D nearest, ref Vector2D otherPoint)
    {
        Vector2D closest = default;
        double candidate;
        double distance = DistanceToSegment(other._start, _start, _end, ref closest);
        nearest = closest;
        otherPoint = other._start;
        if (distance > (candidate = DistanceToSegment(other._end, _start, _end, ref closest)))
        {
            nearest = closest;
            otherPoint = other._end;
            distance = candidate;
        }
        if (distance > (candidate = DistanceToSegment(_start, other._start, other._end, ref closest)))
        {
            nearest = _start;
            otherPoint = closest;
            distance = candidate;
        }
        // The distance is not updated here because no later candidate follows.
        if (distance > DistanceToSegment(_end, other._start, other._end, ref closest))
        {
            nearest = _end;
            otherPoint = closest;
        }
    }

    private double GetArcDistance(ArcSegmentGeometry arc, out Vector2D nearest, out Vector2D other)
    {
        // Starting at MaxValue makes the first finite candidate win.
        double minDistance = double.MaxValue;
        nearest = default;
        other = default;

        var points = _polyline.Points;
        double distance = arc.GetDistanceTo(points[0], out MapPoint projected);
        if (distance < minDistance)
        {
            minDistance = distance;
            nearest = _start;
            other = ToVector(projected);
        }

        distance = arc.GetDistanceTo(points[points.Count - 1], out projected);
        if (distance < minDistance)
        {
            minDistance = distance;
            nearest = _end;
            other = ToVector(projected);
        }

        // The arc's own end points are measured against this line, the reverse direction of the
        // two projections above.
        Vector2D closest = default;
        var arcStart = arc.GetStartPoint();
        distance = DistanceToSegment(arcStart, _start, _end, ref closest);
        if (distance < minDistance)
        {
            minDistance = distance;
            nearest = closest;
            other = arcStart;
        }

        var arcEnd = arc.GetEndPoint();
        distance = DistanceToSegment(arcEnd, _start, _end, ref closest);
        if (distance < minDistance)
        {
            minDistance = distance;
            nearest = closest;
            other = arcEnd;
        }

        var center = arc.GetCenter();
        // A center with a NaN coordinate leaves only the four end-point candidates.
        if (IsUndefined(center))
            return minDistance;

        double radius = arc.GetRadius();
        // The gap is the clearance between the circle and this line. For example, center (5,5)
        // with radius 2 against (0,0)-(10,0) gives 5 - 2 = 3, with closest at (5,0).
        double gap = DistanceToSegment(center, _start, _end, ref closest) - radius;
        // A gap of zero or less, or NaN, means the line reaches the circle, so the end-point
        // result is kept.
        if (!(gap > 0.0))
            return minDistance;
        // The center-based candidate counts only when the foot point lies within the arc's sweep
        // and beats the best so far.
        if (!arc.ContainsPoint(closest, true) || !(gap < minDistance))
            return minDistance;

        // The arc-side point comes from projecting the foot point back onto the arc.
        arc.GetDistanceTo(ToMapPoint(closest), out projected);
        minDistance = gap;
        nearest = closest;
        other = ToVector(projected);
        return minDistance;
    }

    private double GetEllipticArcDistance(EllipticArcAnalyzer arc, ref Vector2D nearest, ref Vector2D other)
    {
        Vector2D closest = default;
        double candidate;

        // Unlike GetArcDistance, the first candidate is taken without a comparison and seeds the
        // minimum.
        MapPoint point = ToMapPoint(_start);
        double distance = arc.ProjectPoint(point, out MapPoint projected);
        nearest = _start;
        other = ToVector(projected);

        point = ToMapPoint(_end);
        candidate = arc.ProjectPoint(point, out projected);
        if (distance > candidate)
        {
            distance = candidate;
            nearest = _end;
            other = ToVector(projected);
        }

        var arcStart = arc.GetStartPoint();
        if ((candidate = DistanceToSegment(arcStart, _start, _end, ref closest)) < distance)
        {
            distance = candidate;
            nearest = closest;
            other = arcStart;
        }

        var arcEnd = arc.GetEndPoint();
        if ((candidate = DistanceToSegment(arcEnd, _start, _end, ref closest)) < distance)
        {
            distance = candidate;
            nearest = closest;
            other = arcEnd;
        }

        Vector2D tangentPoint = default;
        // The angles come from the line's direction. For a zero-length line that direction is
        // (0,0), and the two angles are 0 and π.
        arc.ComputeAngles(Subtract(_end, _start), out double firstAngle, out double secondAngle);

        // Each angle is turned into a point by SetOffset and measured against this line like the
        // arc's end points.
        arc.SetOffset(firstAngle, ref tangentPoint);
        if ((candidate = DistanceToSegment(tangentPoint, _start, _end, ref closest)) < distance)
        {
            distance = candidate;
            nearest = closest;
            other = tangentPoint;
        }

        arc.SetOffset(secondAngle, ref tangentPoint);
        if ((candidate = DistanceToSegment(tangentPoint, _start, _end, ref closest)) < distance)
        {
            distance = candidate;
            nearest = closest;
            other = tangentPoint;
        }

        return distance;
    }

    /// <summary>
    /// Returns the shortest distance between the line from start to end and the Bezier curve.
    /// </summary>
    public static double FindMinimumPoint(CubicBezierCurve curve, Vector2D start, Vector2D end, ref Vector2D nearest, ref Vector2D other)
    {
        // Both the line and the curve come in as arguments, so this method needs no instance
        // state.
        double minDistance = double.MaxValue;
        double distance;
        Vector2D closest = default;

        var direction = Subtract(end, start);
        // A zero-length line has no direction, so the tangent and control-point search is skipped
        // and only the two projections below run.
        if (direction.X != 0.0 || direction.Y != 0.0)
        {
            var tangentPoints = new Vector2D[2];
            // FindTangentPoints fills at most the two slots and returns how many it used.
            int count = curve.SampleCurve(direction, tangentPoints);
            for (int i = 0; i < count; i++)
            {
                distance = DistanceToSegment(tangentPoints[i], start, end, ref closest);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    nearest = closest;
                    other = tangentPoints[i];
                }
            }

            int degree = curve.GetDegree();
            var controlPoints = curve.GetControlPoints();
            // Stepping by the degree visits only the first and last control points. For degree 3,
            // i is 0, then 3, then 6, which stops the loop.
            for (int i = 0; i <= degree; i += degree)
            {
                distance = DistanceToSegment(controlPoints[i], start, end, ref closest);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    nearest = closest;
                    other = controlPoints[i];
                }
            }
        }

        // The line's own end points are projected onto the curve, covering cases where the nearest
        // approach sits at an end of the line.
        MapPoint point = ToMapPoint(start);
        distance = curve.FindNearestPoint(point, out MapPoint projected);
        if (distance < minDistance)
        {
            minDistance = distance;
            nearest = start;
            other = ToVector(projected);
        }

        point = ToMapPoint(end);
        distance = curve.FindNearestPoint(point, out projected);
        if (distance < minDistance)
        {
            minDistance = distance;
            nearest = end;
            other = ToVector(projected);
        }

        return minDistance;
    }

    private static double DistanceToSegment(Vector2D point, Vector2D start, Vector2D end, ref Vector2D closest)
    {
        double dx = end.X - start.X;
        double dy = end.Y - start.Y;
        double lengthSquared = dx * dx + dy * dy;
        // t is the projection parameter along start→end. A zero-length segment uses t = 0, so
        // closest is start.
        double t = lengthSquared > 0.0
            ? ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / lengthSquared
            : 0.0;
        // Clamping keeps closest on the segment. For example, point (3,4) on (0,0)-(10,0) gives t
        // = 0.3, closest (3,0) and distance 4, while point (-2,1) clamps t from -0.2 to 0, giving
        // distance √5.
        t = System.Math.Max(0.0, System.Math.Min(1.0, t));
        closest = new Vector2D { X = start.X + t * dx, Y = start.Y + t * dy };
        double ex = point.X - closest.X;
        double ey = point.Y - closest.Y;
        return System.Math.Sqrt(ex * ex + ey * ey);
    }

    private static bool IsUndefined(Vector2D point)
    {
        return double.IsNaN(point.X) || double.IsNaN(point.Y);
    }

    private static Vector2D Subtract(Vector2D a, Vector2D b)
    {
        // The result points from b to a; GetEllipticArcDistance and FindMinimumPoint pass end and
        // start to get the line's direction.
        return new Vector2D { X = a.X - b.X, Y = a.Y - b.Y };
    }

    private static Vector2D ToVector(MapPoint point)
    {
        return new Vector2D { X = point.X, Y = point.Y };
    }

    private static MapPoint ToMapPoint(Vector2D point)
    {
        return MapPointBuilderEx.CreateMapPoint(point.X, point.Y);
    }

    #endregion Helpers
}
