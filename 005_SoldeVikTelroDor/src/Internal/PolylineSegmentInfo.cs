/*
 * Finds the minimum distance, and the pair of closest points, between a straight segment and
 * another segment that is a line, a circular or elliptic arc, or a Bezier curve. It dispatches on
 * the other segment's type. Each branch tries a few candidate point pairs and keeps the smallest:
 * this segment's endpoints projected onto the other curve, the other curve's endpoints measured to
 * this segment, and points specific to each curve type. ComputeDistance returns only the number,
 * while FillFrames runs the same searches and writes the winning pair into its ref arguments. The
 * static conversion helpers are shared with EllipticArcInfo.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PolylineSegmentInfo
{
  /// <summary>
  /// One-segment polyline; CircularArcDistance reads its first and last points as this segment's
  /// endpoints.
  /// </summary>
  private readonly Polyline polyline;
  private Vector2D startPoint;
  private Vector2D endPoint;

  public PolylineSegmentInfo(Segment segment)
  {
    this.polyline = GeometryBuilderEx.CreatePolyline(segment, null);
    this.startPoint = PolylineSegmentInfo.ToVector(segment.StartCoordinate);
    this.endPoint = PolylineSegmentInfo.ToVector(segment.EndCoordinate);
  }

  internal static Vector2D ToVector(Coordinate2D coordinate)
  {
    return new Vector2D { X = coordinate.X, Y = coordinate.Y };
  }

  internal static Vector2D ToVector(MapPoint point)
  {
    return new Vector2D { X = point.X, Y = point.Y };
  }

  internal static MapPoint ToMapPoint(Vector2D vector)
  {
    return MapPointBuilderEx.CreateMapPoint(vector.X, vector.Y);
  }

  /// <summary>
  /// Unknown segment types give 0.0. The Line branch uses the distance-only search, and the other
  /// branches discard their witness points.
  /// </summary>
  public double ComputeDistance(Segment other)
  {
    switch (other.SegmentType)
    {
      case SegmentType.Line:
        return this.LineDistance(new PolylineSegmentInfo(other));
      case SegmentType.EllipticArc:
        if (((EllipticArcSegment) other).IsCircular)
          return this.CircularArcDistance(new EllipticArcAnalyzer(other), out Vector2D _, out Vector2D _);
        Vector2D onSegment = default(Vector2D);
        Vector2D onArc = default(Vector2D);
        return this.EllipticArcDistance(new EllipticArcInfo(other), ref onSegment, ref onArc);
      case SegmentType.Bezier:
        Vector2D first = default(Vector2D);
        Vector2D second = default(Vector2D);
        return PolylineSegmentInfo.FindClosestPair(new BezierCurve(other), this.startPoint, this.endPoint, ref first, ref second);
      default:
        return 0.0;
    }
  }

  /// <summary>
  /// Mirrors ComputeDistance but keeps the witness points. For an unknown type, first and second
  /// are left as the caller passed them.
  /// </summary>
  public void FillFrames(Segment other, ref Vector2D first, ref Vector2D second)
  {
    switch (other.SegmentType)
    {
      case SegmentType.Line:
        this.LineClosestPoints(new PolylineSegmentInfo(other), ref first, ref second);
        return;
      case SegmentType.EllipticArc:
        if (((EllipticArcSegment) other).IsCircular)
        {
          this.CircularArcDistance(new EllipticArcAnalyzer(other), out first, out second);
          return;
        }
        this.EllipticArcDistance(new EllipticArcInfo(other), ref first, ref second);
        return;
      case SegmentType.Bezier:
        PolylineSegmentInfo.FindClosestPair(new BezierCurve(other), this.startPoint, this.endPoint, ref first, ref second);
        return;
      default:
        return;
    }
  }

  /// <summary>
  /// The minimum is taken over four endpoint-to-segment distances. Example: this (0,0)-(10,0) and
  /// other (3,2)-(5,5) give 2 and 5 for other's endpoints, and about 3.6 and 7.1 for this segment's
  /// endpoints, so the result is 2.
  /// </summary>
  private double LineDistance(PolylineSegmentInfo other)
  {
    Vector2D closest = default(Vector2D);
    double minDistance = Vector2D.DistanceToSegment(other.startPoint, this.startPoint, this.endPoint, ref closest);
    double distance = Vector2D.DistanceToSegment(other.endPoint, this.startPoint, this.endPoint, ref closest);
    if (minDistance > distance)
      minDistance = distance;
    if (minDistance > (distance = Vector2D.DistanceToSegment(this.startPoint, other.startPoint, other.endPoint, ref closest)))
      minDistance = distance;
    if (minDistance > (distance = Vector2D.DistanceToSegment(this.endPoint, other.startPoint, other.endPoint, ref closest)))
      minDistance = distance;
    return minDistance;
  }

  /// <summary>
  /// Runs the same four checks as LineDistance in the same order. Strict comparisons keep the
  /// earlier pair on a tie. The last branch does not store minDistance because nothing is compared
  /// after it.
  /// </summary>
  private void LineClosestPoints(PolylineSegmentInfo other, ref Vector2D onThis, ref Vector2D onOther)
  {
    double distance;
    Vector2D closest = default(Vector2D);
    double minDistance = Vector2D.DistanceToSegment(other.startPoint, this.startPoint, this.endPoint, ref closest);
    onThis = closest;
    onOther = other.startPoint;
    if (minDistance > (distance = Vector2D.DistanceToSegment(other.endPoint, this.startPoint, this.endPoint, ref closest)))
    {
      onThis = closest;
      onOther = other.endPoint;
      minDistance = distance;
    }
    if (minDistance > (distance = Vector2D.DistanceToSegment(this.startPoint, other.startPoint, other.endPoint, ref closest)))
    {
      onThis = this.startPoint;
      onOther = closest;
      minDistance = distance;
    }
    if (minDistance > (distance = Vector2D.DistanceToSegment(this.endPoint, other.startPoint, other.endPoint, ref closest)))
    {
      onThis = this.endPoint;
      onOther = closest;
    }
  }

  private double CircularArcDistance(EllipticArcAnalyzer arc, out Vector2D onSegment, out Vector2D onArc)
  {
    MapPoint projected;
    Vector2D closest = default(Vector2D);
    double minDistance = double.MaxValue;
    // Out parameters must be set before any return. Both stay default only if no candidate beats
    // double.MaxValue.
    onSegment = onArc = default(Vector2D);
    ReadOnlyPointCollection points = this.polyline.Points;
    double distance = arc.ProjectPoint(points[0], out projected);
    if (distance < minDistance)
    {
      minDistance = distance;
      onSegment = this.startPoint;
      onArc = PolylineSegmentInfo.ToVector(projected);
    }
    distance = arc.ProjectPoint(points[points.Count - 1], out projected);
    if (distance < minDistance)
    {
      minDistance = distance;
      onSegment = this.endPoint;
      onArc = PolylineSegmentInfo.ToVector(projected);
    }
    // Arc endpoints are measured to this segment, which covers a closest pair lying at an end of
    // the arc.
    Vector2D arcStart = arc.GetFirstFrame();
    distance = Vector2D.DistanceToSegment(arcStart, this.startPoint, this.endPoint, ref closest);
    if (distance < minDistance)
    {
      minDistance = distance;
      onSegment = closest;
      onArc = arcStart;
    }
    Vector2D arcEnd = arc.GetLastFrame();
    distance = Vector2D.DistanceToSegment(arcEnd, this.startPoint, this.endPoint, ref closest);
    if (distance < minDistance)
    {
      minDistance = distance;
      onSegment = closest;
      onArc = arcEnd;
    }
    Vector2D center = arc.GetCenter();
    // With no center there is no interior candidate, so only the four endpoint pairs count.
    if (center.IsEmpty())
      return minDistance;
    double radius = arc.GetRadius();
    // Distance from the center to the segment, minus the radius, is the gap between the segment
    // and the full circle. Example: center (0,0), radius 1 and segment (-5,3)-(5,3) give closest
    // (0,3) and a distance of 3 - 1 = 2.
    distance = Vector2D.DistanceToSegment(center, this.startPoint, this.endPoint, ref closest) - radius;
    // Positive only when the segment stays outside the circle. The arc must also accept the
    // closest point, so that the gap is counted only where the arc itself lies.
    if (distance > 0.0 && arc.Contains(closest, true) && distance < minDistance)
    {
      // The point on the arc comes from projecting the segment's closest point.
      arc.ProjectPoint(PolylineSegmentInfo.ToMapPoint(closest), out projected);
      minDistance = distance;
      onSegment = closest;
      onArc = PolylineSegmentInfo.ToVector(projected);
    }
    return minDistance;
  }

  private double EllipticArcDistance(EllipticArcInfo arc, ref Vector2D onSegment, ref Vector2D onArc)
  {
    MapPoint projected;
    double distance;
    Vector2D closest = default(Vector2D);
    MapPoint point = PolylineSegmentInfo.ToMapPoint(this.startPoint);
    // Unlike the circular case, this search starts from the first real candidate instead of
    // double.MaxValue, so the ref results are always overwritten.
    double minDistance = arc.ProjectPoint(point, out projected);
    onSegment = this.startPoint;
    onArc = PolylineSegmentInfo.ToVector(projected);
    point = PolylineSegmentInfo.ToMapPoint(this.endPoint);
    distance = arc.ProjectPoint(point, out projected);
    if (minDistance > distance)
    {
      minDistance = distance;
      onSegment = this.endPoint;
      onArc = PolylineSegmentInfo.ToVector(projected);
    }
    Vector2D arcStart = arc.GetFirstFrame();
    if ((distance = Vector2D.DistanceToSegment(arcStart, this.startPoint, this.endPoint, ref closest)) < minDistance)
    {
      minDistance = distance;
      onSegment = closest;
      onArc = arcStart;
    }
    Vector2D arcEnd = arc.GetLastFrame();
    if ((distance = Vector2D.DistanceToSegment(arcEnd, this.startPoint, this.endPoint, ref closest)) < minDistance)
    {
      minDistance = distance;
      onSegment = closest;
      onArc = arcEnd;
    }
    Vector2D frame = default(Vector2D);
    Vector2D direction = new Vector2D { X = this.endPoint.X - this.startPoint.X, Y = this.endPoint.Y - this.startPoint.Y };
    // An interior nearest point on a smooth curve has its tangent parallel to the segment. These
    // two angles give the points where the ellipse's tangent matches the segment direction.
    arc.ToAngles(direction, out double angle, out double oppositeAngle);
    arc.SetFrameAt(angle, ref frame);
    if ((distance = Vector2D.DistanceToSegment(frame, this.startPoint, this.endPoint, ref closest)) < minDistance)
    {
      minDistance = distance;
      onSegment = closest;
      onArc = frame;
    }
    arc.SetFrameAt(oppositeAngle, ref frame);
    if ((distance = Vector2D.DistanceToSegment(frame, this.startPoint, this.endPoint, ref closest)) < minDistance)
    {
      minDistance = distance;
      onSegment = closest;
      onArc = frame;
    }
    return minDistance;
  }

  public static double FindClosestPair(BezierCurve curve, Vector2D start, Vector2D end, ref Vector2D onSegment, ref Vector2D onCurve)
  {
    double distance;
    MapPoint projected;
    Vector2D closest = default(Vector2D);
    double minDistance = double.MaxValue;
    Vector2D direction = new Vector2D { X = end.X - start.X, Y = end.Y - start.Y };
    // A zero-length segment has no direction to search along, so only the projection of its single
    // point is tried.
    if (direction.X != 0.0 || direction.Y != 0.0)
    {
      Vector2D[] extremes = new Vector2D[2];
      // The curve reports up to two extreme points along direction into the two-slot array, and
      // count says how many slots are filled.
      int count = curve.FindExtremes(direction, extremes);
      for (int index = 0; index < count; index++)
      {
        distance = Vector2D.DistanceToSegment(extremes[index], start, end, ref closest);
        if (distance < minDistance)
        {
          minDistance = distance;
          onSegment = closest;
          onCurve = extremes[index];
        }
      }
      int degree = curve.GetDegree();
      Vector2D[] controlPoints = curve.GetControlPoints();
      // Steps by degree, so only the first and last control points are visited. These are the
      // curve's endpoints; for a cubic, indices 0 and 3.
      for (int index = 0; index <= degree; index += degree)
      {
        distance = Vector2D.DistanceToSegment(controlPoints[index], start, end, ref closest);
        if (distance < minDistance)
        {
          minDistance = distance;
          onSegment = closest;
          onCurve = controlPoints[index];
        }
      }
    }
    // Both segment endpoints are projected onto the curve, which covers a closest pair lying at an
    // end of the segment.
    MapPoint point = PolylineSegmentInfo.ToMapPoint(start);
    distance = curve.ProjectPoint(point, out projected);
    if (distance < minDistance)
    {
      minDistance = distance;
      onSegment = start;
      onCurve = PolylineSegmentInfo.ToVector(projected);
    }
    point = PolylineSegmentInfo.ToMapPoint(end);
    distance = curve.ProjectPoint(point, out projected);
    if (distance < minDistance)
    {
      minDistance = distance;
      onSegment = end;
      onCurve = PolylineSegmentInfo.ToVector(projected);
    }
    return minDistance;
  }
}
