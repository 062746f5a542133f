/*
 * Wraps an elliptic arc segment and caches its endpoints, semi-axes and minor/major ratio, so that
 * PolylineSegmentInfo can measure a straight segment against it. Projecting an arbitrary point
 * goes through the ArcGIS geometry engine. ToAngles and SetFrameAt work only from the cached axes
 * to produce candidate points on the ellipse. MeasureDistance and GetFrameRange route a second
 * segment by its type, and line segments go to PolylineSegmentInfo with this arc as the other
 * side.
 */
using System;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal sealed class EllipticArcInfo
{
  private readonly EllipticArcSegment segment;
  private Vector2D startPoint;
  private Vector2D endPoint;
  private double semiMajorAxis;
  private double semiMinorAxis;
  private double axisRatio;

  public EllipticArcInfo(Segment segment)
  {
    // The cast throws InvalidCastException for any segment that is not an EllipticArcSegment.
    this.segment = (EllipticArcSegment) segment;
    this.startPoint = PolylineSegmentInfo.ToVector(this.segment.StartCoordinate);
    this.endPoint = PolylineSegmentInfo.ToVector(this.segment.EndCoordinate);
    this.semiMajorAxis = this.segment.SemiMajorAxis;
    this.semiMinorAxis = this.segment.SemiMinorAxis;
    this.axisRatio = this.segment.MinorMajorRatio;
  }

  public double ProjectPoint(MapPoint point, out MapPoint projected)
  {
    Polyline polyline = GeometryBuilderEx.CreatePolyline(this.segment, null);
    // The arc is wrapped in a one-segment polyline for QueryPointAndDistance. NoExtension keeps
    // the projected point on the arc itself, and only the offset from the curve is returned.
    projected = GeometryEngine.Instance.QueryPointAndDistance(polyline, SegmentExtensionType.NoExtension, point, AsRatioOrLength.AsLength, out double distanceAlongCurve, out double distanceFromCurve, out LeftOrRightSide side);
    return distanceFromCurve;
  }

  public Vector2D GetFirstFrame()
  {
    return this.startPoint;
  }

  public Vector2D GetLastFrame()
  {
    return this.endPoint;
  }

  public void ToAngles(Vector2D direction, out double angle, out double oppositeAngle)
  {
    // Gives the parameter angle t at which the ellipse tangent (-a sin t, b cos t) is parallel to
    // direction. Example: ratio 0.5 and direction (2, 0) give atan2(-1, 0) = -π/2, where the
    // tangent is (a, 0).
    angle = Math.Atan2(-this.axisRatio * direction.X, direction.Y);
    // The second parallel-tangent point lies half a turn away; Atan2 never exceeds π, so only
    // exactly π is shifted down.
    oppositeAngle = angle >= Math.PI ? angle - Math.PI : angle + Math.PI;
  }

  public void SetFrameAt(double angle, ref Vector2D frame)
  {
    // Angle 0 gives (semiMajorAxis, 0), a point on an origin-centred ellipse with its major axis
    // along X.
    frame.X = this.semiMajorAxis * Math.Cos(angle);
    frame.Y = this.semiMinorAxis * Math.Sin(angle);
  }

  public double MeasureDistance(Segment other)
  {
    switch (other.SegmentType)
    {
      case SegmentType.Line:
        // The roles are swapped here: the line wraps other, and this arc becomes its argument.
        return new PolylineSegmentInfo(other).ComputeDistance(this.segment);
      case SegmentType.EllipticArc:
        if (this.segment.IsCircular)
          return new EllipticArcAnalyzer(other).MeasureDistance(this.segment);
        Vector2D first = default(Vector2D);
        Vector2D second = default(Vector2D);
        return EllipticArcInfo.DistanceToArc(new EllipticArcInfo(other), ref first, ref second);
      case SegmentType.Bezier:
        Vector2D onSegment = default(Vector2D);
        Vector2D onCurve = default(Vector2D);
        return EllipticArcInfo.DistanceToBezier(new BezierCurve(other), ref onSegment, ref onCurve);
      default:
        return 0.0;
    }
  }

  public void GetFrameRange(Segment other, ref Vector2D first, ref Vector2D second)
  {
    switch (other.SegmentType)
    {
      case SegmentType.Line:
        new PolylineSegmentInfo(other).FillFrames(this.segment, ref first, ref second);
        return;
      case SegmentType.EllipticArc:
        if (this.segment.IsCircular)
        {
          new EllipticArcAnalyzer(other).GetFrameRange(this.segment, ref first, ref second);
          return;
        }
        EllipticArcInfo.DistanceToArc(new EllipticArcInfo(other), ref first, ref second);
        return;
      case SegmentType.Bezier:
        EllipticArcInfo.DistanceToBezier(new BezierCurve(other), ref first, ref second);
        return;
      default:
        return;
    }
  }

  private static double DistanceToArc(EllipticArcInfo arc, ref Vector2D first, ref Vector2D second)
  {
    first.Reset();
    second.Reset();
    return double.NaN;
  }

  private static double DistanceToBezier(BezierCurve curve, ref Vector2D first, ref Vector2D second)
  {
    first.Reset();
    second.Reset();
    return double.NaN;
  }
}
