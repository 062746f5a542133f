using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SegmentBoundaryCheck
    {
        // Whether the point lies in the area the polyline's rings close (even-odd rule); a point on a ring counts as
        // inside unless strict.
        public static bool IsInside(Point point, PolylineGeometry polyline, bool strict)
        {
            bool inside = false;
            foreach (Point[] ring in polyline.Rings)
                for (int i = 0, j = ring.Length - 1; i < ring.Length; j = i++)
                {
                    Point a = ring[i], b = ring[j];
                    double cross = (b.X - a.X) * (point.Y - a.Y) - (b.Y - a.Y) * (point.X - a.X);
                    if (cross == 0 && point.X >= Math.Min(a.X, b.X) && point.X <= Math.Max(a.X, b.X) && point.Y >= Math.Min(a.Y, b.Y) && point.Y <= Math.Max(a.Y, b.Y))
                        return !strict;
                    if ((a.Y > point.Y) != (b.Y > point.Y) && point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                        inside = !inside;
                }
            return inside;
        }
    }
}
