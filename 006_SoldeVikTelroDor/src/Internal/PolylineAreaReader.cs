using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolylineAreaReader
    {
        // The area the polyline's closed rings enclose (shoelace over each ring).
        public static double GetArea(PolylineGeometry polyline)
        {
            double area = 0;
            foreach (Point[] ring in polyline.Rings)
                for (int i = 0; i < ring.Length; i++)
                {
                    Point a = ring[i], b = ring[(i + 1) % ring.Length];
                    area += a.X * b.Y - b.X * a.Y;
                }
            return Math.Abs(area / 2);
        }
    }
}
