using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class GeometryExtensions4
{
  public static long ToShapeCode(this GeometryKind key) =>
    key switch
    {
      GeometryKind.Point => 1,
      GeometryKind.Polygon => 2,
      GeometryKind.Polyline => 3,
      GeometryKind.MultiPatch => 4,
      _ => -1,
    };

  public static TGeometry? GetGeometry<TGeometry>(this IBinarySerializable a)
    where TGeometry : SoldeVik.Algorithms.Core.Geometry.Geometry =>
    a is GeometryPayload geometry
      ? geometry.Geometry as TGeometry
      : null;

  /// <summary>
  /// Check whether a point is within an extent, boundary included
  /// </summary>
  /// <param name="pix">The point</param>
  /// <param name="cell">The extent</param>
  /// <returns>True: the point is within the extent</returns>
  public static bool IsWithinExtent(
    this MapPoint2 pix,
    Envelope3 cell
  ) =>
    pix.X >= cell.XMin
    && pix.X <= cell.XMax
    && pix.Y >= cell.YMin
    && pix.Y <= cell.YMax;

  /// <summary>
  /// Check whether a point is strictly inside an extent, boundary excluded
  /// </summary>
  /// <param name="pix">The point</param>
  /// <param name="cell">The extent</param>
  /// <returns>True: the point is strictly inside the extent</returns>
  public static bool IsStrictlyWithinExtent(
    this MapPoint2 pix,
    Envelope3 cell
  )
  {
    return pix.X > cell.XMin
      && pix.X < cell.XMax
      && pix.Y > cell.YMin
      && pix.Y < cell.YMax;
  }

  /// <summary>
  /// Checks whether a point lies inside a polygon.
  /// </summary>
  /// <param name="point">The point to test</param>
  /// <param name="polygon">The polygon</param>
  /// <param name="excludeBoundary">
  /// True to treat points on the boundary as outside;
  /// False (default) to treat them as inside
  /// </param>
  /// <returns>True if the point is inside the polygon</returns>
  public static bool IsPointInPolygon(
    this MapPoint2 point,
    Polyline2 polygon,
    bool excludeBoundary = false
  )
  {
    return point.IsPointInSegments(
      polygon.Parts.SelectMany(ring => ring),
      excludeBoundary
    );
  }

  private static bool IsPointInSegments(
    this MapPoint2 point,
    IEnumerable<Segment2> segments,
    bool excludeBoundary = false
  )
  {
    bool inside = false;

    foreach (var segment in segments)
    {
      var end = segment.EndPoint;

      if (point.X == end.X && point.Y == end.Y)
        return !excludeBoundary;

      var start = segment.StartPoint;

      if ((end.Y > point.Y) == (start.Y > point.Y))
        continue;

      double cross =
        (point.X - end.X) * (start.Y - end.Y)
        - (point.Y - end.Y) * (start.X - end.X);

      if (cross == 0)
        return !excludeBoundary;

      if ((cross < 0) != (start.Y < end.Y))
        inside = !inside;
    }

    return inside;
  }

  /// <summary>
  /// Compute the total area of the polygon.
  /// This is the absolute value of the sum of its ring areas.
  /// </summary>
  /// <param name="feature">The polygon</param>
  public static double GetArea(this Polyline2 feature)
  {
    if (feature == null)
      throw new ArgumentNullException(nameof(feature));

    var rings = feature.Parts;
    double total = 0;

    foreach (var ring in rings)
    {
      total = total + ring.GetRingArea();
    }

    return Math.Abs(total);
  }

  /// <summary>
  /// Compute the signed area of a ring given as a sequence of segments.
  /// </summary>
  /// <param name="ring"></param>
  public static double GetRingArea(this Segment2[] ring)
  {
    if (ring == null)
    {
      throw new Exception(
        "the ring has no vertices"
      );
    }

    double total = 0;
    for (int i = 0; i < ring.Length; i++)
    {
      var p1 = ring[i].StartPoint;
      var p2 = ring[i].EndPoint;

      total += ((p1.X * p2.Y) - (p2.X * p1.Y)) / 2;
    }

    return -total;
  }

  public static RingOrientation GetRingOrientation(this Segment2[] ring)
  {
    if (ring == null)
      throw new ArgumentNullException(nameof(ring));

    return ring.GetRingArea() >= 0
      ? RingOrientation.Clockwise
      : RingOrientation.CounterClockwise;
  }

  public enum RingOrientation
  {
    Clockwise = 0,
    CounterClockwise = 1,
  }
}
