/*
 * Extension helpers for geometry: Stage-to-code mapping, record-to-geometry casting, envelope
 * containment, point-in-polyline testing and signed ring area. IsInside flattens every part of a
 * polyline into a single segment sequence and runs a crossing-parity test over it, so hole rings
 * also flip the result. GetRingArea returns a shoelace sum with its sign flipped. GetArea adds
 * these signed values over all rings before taking the absolute value, and GetRingOrientation
 * reads orientation from the sign.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
  internal static class GeometryExtensions4
  {
    /// <summary>
    /// Stages outside the four listed ones map to -1.
    /// </summary>
    public static long GetShapeTypeCode(this Stage stage)
    {
      switch (stage)
      {
        case Stage.Point:
          return 1;
        case Stage.Polyline:
          return 2;
        case Stage.Polygon:
          return 3;
        case Stage.Multipatch:
          return 4;
        default:
          return -1;
      }
    }

    /// <summary>
    /// Only a GeometryRecord is converted; any other source, or a result that is not a T, yields
    /// null.
    /// </summary>
    public static T CastTo<T>(this ISerializable source) where T : NativeGeometry => (object) source is GeometryRecord record ? (object) GeometryRecordConverter.ToGeometry(record) as T : (T) null;

    /// <summary>
    /// The bounds are inclusive, so a point on an edge counts as inside. Because each test is
    /// negated, a NaN coordinate returns false.
    /// </summary>
    public static bool IsInsideEnvelope(this Point point, Envelope2 envelope)
    {
      double x = SingletonHolder2204.GetX(point);
      if (!(x <= FieldReaderA.GetXMax(envelope)))
        return false;
      if (!(DescriptorKeyReader.GetXMin(envelope) <= x))
        return false;
      double y = SingletonHolder2214.GetY(point);
      if (!(FieldReader.GetYMin(envelope) <= y))
        return false;
      return y <= FieldReaderB.GetYMax(envelope);
    }

    /// <summary>
    /// Unlike IsInsideEnvelope, points on an edge fail here. For an envelope of 0..10, the point
    /// (10,5) passes IsInsideEnvelope but fails this test.
    /// </summary>
    public static bool IsStrictlyInside(this Point point, Envelope2 envelope)
    {
      double x = SingletonHolder2204.GetX(point);
      double y = SingletonHolder2214.GetY(point);
      if (!(DescriptorKeyReader.GetXMin(envelope) < x))
        return false;
      if (!(x < FieldReaderA.GetXMax(envelope)))
        return false;
      if (!(FieldReader.GetYMin(envelope) < y))
        return false;
      return y < FieldReaderB.GetYMax(envelope);
    }

    public static bool IsInside(this Point point, PolylineGeometry polyline, bool excludeBoundary = false)
    {
      return point.IsInsideSegments(SingletonHolder2224.GetParts(polyline).SelectMany<Part[], Part>((Func<Part[], IEnumerable<Part>>) (parts => (IEnumerable<Part>) parts)), excludeBoundary);
    }

    /// <summary>
    /// Ray casting: for the square (0,0),(2,0),(2,2),(0,2) and the point (1,1), only the two
    /// vertical edges straddle y=1. The edge x=2 gives cross 2 with start.y&lt;end.y and toggles
    /// inside to true. The edge x=0 gives cross 2 with start.y&gt;end.y and leaves it unchanged, so
    /// the result is true.
    /// </summary>
    private static bool IsInsideSegments(this Point point, IEnumerable<Part> segments, bool excludeBoundary = false)
    {
      bool inside = false;
      IEnumerator<Part> enumerator = segments.GetEnumerator();
      try
      {
        while (enumerator.MoveNext())
        {
          Part current = enumerator.Current;
          Point end = SingletonHolder2304.GetEnd(current);
          // A point on a vertex or on a segment (cross 0) returns at once, and excludeBoundary
          // decides the answer.
          if (SingletonHolder2204.GetX(point) == SingletonHolder2204.GetX(end) && SingletonHolder2214.GetY(point) == SingletonHolder2214.GetY(end))
            return !excludeBoundary;
          Point start = SingletonHolder2284.GetStart(current);
          // Segments with both endpoints on the same side of the point's horizontal line are
          // skipped, and horizontal segments are skipped too.
          if (SingletonHolder2214.GetY(end) > SingletonHolder2214.GetY(point) == SingletonHolder2214.GetY(start) > SingletonHolder2214.GetY(point))
            continue;
          double cross = (SingletonHolder2204.GetX(point) - SingletonHolder2204.GetX(end)) * (SingletonHolder2214.GetY(start) - SingletonHolder2214.GetY(end)) - (SingletonHolder2214.GetY(point) - SingletonHolder2214.GetY(end)) * (SingletonHolder2204.GetX(start) - SingletonHolder2204.GetX(end));
          if (cross == 0.0)
            return !excludeBoundary;
          if (cross < 0.0 != SingletonHolder2214.GetY(start) < SingletonHolder2214.GetY(end))
            inside = !inside;
        }
      }
      finally
      {
        enumerator?.Dispose();
      }
      return inside;
    }

    public static double GetArea(this PolylineGeometry polyline)
    {
      if (polyline == null)
        throw ExceptionFactory.ArgumentNull(StringDecoder.Decode("", 58202));
      // Signed ring areas are added before the absolute value is taken, so rings of opposite
      // orientation cancel: areas 4 and -1 give 3.
      return AbsoluteValueHelper.Abs(SingletonHolder2224.GetParts(polyline).Sum<Part[]>((Func<Part[], double>) (ring => ring.GetRingArea())));
    }

    public static double GetRingArea(this Part[] ring)
    {
      if (ring == null)
        throw ExceptionFactory.ArgumentNull(StringDecoder.Decode("", 62172));
      double d1 = 0.0;
      for (int index = 0; index < ring.Length; index++)
      {
        Part part = ring[index];
        Point start = SingletonHolder2284.GetStart(part);
        Point end = SingletonHolder2304.GetEnd(part);
        // The shoelace term per segment is (x1*y2 − x2*y1)/2. The clockwise square
        // (0,0)→(0,2)→(2,2)→(2,0)→(0,0) sums to −4, and the negation gives 4.
        d1 += (SingletonHolder2204.GetX(start) * SingletonHolder2214.GetY(end) - SingletonHolder2204.GetX(end) * SingletonHolder2214.GetY(start)) / 2.0;
      }
      return -d1;
    }

    public static GeometryExtensions4.Orientation GetRingOrientation(this Part[] ring)
    {
      if (ring == null)
        throw ExceptionFactory.ArgumentNull(StringDecoder.Decode("", 63329));
      // A zero area, including an empty ring, is reported as Clockwise because the test uses >=.
      return ring.GetRingArea() >= 0.0 ? GeometryExtensions4.Orientation.Clockwise : GeometryExtensions4.Orientation.CounterClockwise;
    }

    public enum Orientation
    {
      Clockwise,
      CounterClockwise,
    }
  }
}
