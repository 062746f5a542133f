/*
 * Wraps one elliptic arc and caches its end points and axis lengths once, at construction. The
 * distance to a single point goes through the geometry engine on a one-segment polyline. Distance
 * and nearest points to another segment depend on that segment's type. Lines go to
 * PolylineAnalyzer with this arc as the argument, and arcs go to ArcSegmentGeometry when this arc
 * is circular. The remaining pairings end in ClearExtent, which yields NaN. PolylineAnalyzer uses
 * ComputeAngles and SetOffset as a pair: the first gives two parametric angles half a turn apart,
 * and the second turns an angle into a point.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Caches extra information about the elliptic arc segment and measures it against other segments.
/// </summary>
internal sealed class EllipticArcAnalyzer
{
    readonly EllipticArcSegment _ellipticArc;
    private Vector2D _startPoint;
    private Vector2D _endPoint;
    private double _semiMajorAxis;
    private double _semiMinorAxis;
    private double _minorMajorRatio;

    public EllipticArcAnalyzer(Segment ellipticAsSeg)
    {
        // The cast throws InvalidCastException for any other segment type, so callers check
        // SegmentType.EllipticArc before constructing one.
        _ellipticArc = (EllipticArcSegment)ellipticAsSeg;
        _startPoint = ToVector(_ellipticArc.StartPoint);
        _endPoint = ToVector(_ellipticArc.EndPoint);
        _semiMajorAxis = _ellipticArc.SemiMajorAxis;
        _semiMinorAxis = _ellipticArc.SemiMinorAxis;
        _minorMajorRatio = _ellipticArc.MinorMajorRatio;
    }

    public double ProjectPoint(MapPoint location, out MapPoint nearest)
    {
        // A one-segment polyline lets QueryPointAndDistance be used. NoExtension keeps the nearest
        // point on the arc itself, and the along-arc length and side outputs are dropped.
        var workingArc = PolylineBuilderEx.CreatePolyline(_ellipticArc);
        double dist;
        double alongLine;
        LeftOrRightSide relativeSide;

        var ret = GeometryEngine.Instance.QueryPointAndDistance(workingArc,
            SegmentExtensionType.NoExtension,
            location, AsRatioOrLength.AsLength, out alongLine,
            out dist, out relativeSide);

        nearest = ret;
        return dist;
    }

    #region Start and end points, tangent angles
    public Vector2D GetStartPoint() { return _startPoint; }
    public Vector2D GetEndPoint() { return _endPoint; }

    /// <summary>
    /// Computes the two parametric angles at which the arc's tangent is parallel to the given direction.
    /// </summary>
    public void ComputeAngles(Vector2D direction, out double radians, out double opposite)
    {
        // Atan2 returns a value in (-π, π]. For example, direction (1, 0) with a ratio of 0.5
        // gives Atan2(-0.5, 0) = -π/2, and the opposite angle is then π/2; only an angle of
        // exactly π wraps down to 0.
        radians = System.Math.Atan2(-_minorMajorRatio * direction.X, direction.Y);
        opposite = radians >= System.Math.PI ? radians - System.Math.PI : radians + System.Math.PI;
    }

    public void SetOffset(double omega, ref Vector2D pnt)
    {
        // Overwrites both coordinates of pnt, measured from the origin with the semi-major axis
        // along X; omega = π/2 gives (0, semiMinor).
        pnt.X = _semiMajorAxis * System.Math.Cos(omega);
        pnt.Y = _semiMinorAxis * System.Math.Sin(omega);
    }
    #endregion

    #region  Segment translation
    public double GetSegmentDistance(Segment segment)
    {
        // Segment types other than these three fall through to 0.0.
        SegmentType segType = segment.SegmentType;
        switch (segType)
        {
            case SegmentType.Line:
                return new PolylineAnalyzer(segment).MeasureDistance(_ellipticArc);
            case SegmentType.EllipticArc:
                {
                    if (_ellipticArc.IsCircular)
                        return new ArcSegmentGeometry(segment).GetDistanceToSegment(_ellipticArc);
                    Vector2D startPnt = default;
                    Vector2D endPnt = default;
                    return ClearExtent(new EllipticArcAnalyzer(segment), ref startPnt, ref endPnt);
                }
            case SegmentType.Bezier:
                {
                    Vector2D startPnt = default;
                    Vector2D endPnt = default;
                    return ClearExtent(new CubicBezierCurve(segment), ref startPnt, ref endPnt);
                }
        }
        return 0.0;
    }

    public void ComputeSegmentExtent(Segment segment, ref Vector2D startPnt, ref Vector2D endPnt)
    {
        // Uses the same dispatch as GetSegmentDistance; for other segment types startPnt and
        // endPnt keep the values passed in.
        SegmentType segType = segment.SegmentType;
        switch (segType)
        {
            case SegmentType.Line:
                new PolylineAnalyzer(segment).ComputeExtent(_ellipticArc, ref startPnt, ref endPnt);
                return;
            case SegmentType.EllipticArc:
                {
                    if (_ellipticArc.IsCircular)
                        new ArcSegmentGeometry(segment).CalculateClosestPoints(_ellipticArc, ref startPnt, ref endPnt);
                    else
                        ClearExtent(new EllipticArcAnalyzer(segment), ref startPnt, ref endPnt);
                    return;
                }
            case SegmentType.Bezier:
                ClearExtent(new CubicBezierCurve(segment), ref startPnt, ref endPnt);
                return;
        }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Both overloads ignore their first argument, set both points to NaN and return NaN.
    /// </summary>
    private static double ClearExtent(EllipticArcAnalyzer other, ref Vector2D startPnt, ref Vector2D endPnt)
    {
        startPnt = new Vector2D { X = double.NaN, Y = double.NaN };
        endPnt = new Vector2D { X = double.NaN, Y = double.NaN };
        return double.NaN;
    }

    private static double ClearExtent(CubicBezierCurve other, ref Vector2D startPnt, ref Vector2D endPnt)
    {
        startPnt = new Vector2D { X = double.NaN, Y = double.NaN };
        endPnt = new Vector2D { X = double.NaN, Y = double.NaN };
        return double.NaN;
    }

    private static Vector2D ToVector(MapPoint point)
    {
        return new Vector2D { X = point.X, Y = point.Y };
    }
    #endregion
}
