using System;

namespace SoldeVik.TelroDor.Internal
{
    // The crossing of two lines, each a segment extended as its type's bits 1 (before the start) and 2 (past the end) say.
    // Left: 1 when they cross; Bottom: 1 when they lie on one line and overlap, Right then 1 when they run the same way.
    internal static class SingletonHolder1664
    {
        public static UIntRect IntersectLines(Vector2D a1, Vector2D a2, int typeA, Vector2D b1, Vector2D b2, int typeB, ref Vector2D crossing)
        {
            UIntRect result = default(UIntRect);
            Vector2D da = a2 - a1;
            Vector2D db = b2 - b1;
            double denominator = da % db;
            double tolerance = 1e-12 * Math.Max(da.Length() * db.Length(), 1.0);
            if (Math.Abs(denominator) <= tolerance)
            {
                if (Math.Abs(da % (b1 - a1)) <= 1e-12 * Math.Max(da.Length() * (b1 - a1).Length(), 1.0) && Overlap(a1, da, typeA, b1, b2, typeB))
                {
                    result.Bottom = 1u;
                    if (da * db > 0.0)
                        result.Right = 1u;
                }
                return result;
            }
            double t = ((b1 - a1) % db) / denominator;
            double u = ((b1 - a1) % da) / denominator;
            if (Within(t, typeA) && Within(u, typeB))
            {
                crossing = a1 + da * t;
                result.Left = 1u;
            }
            return result;
        }

        private static bool Within(double t, int type) => (t >= -1e-12 || (type & 1) != 0) && (t <= 1.0 + 1e-12 || (type & 2) != 0);

        private static bool Overlap(Vector2D a1, Vector2D da, int typeA, Vector2D b1, Vector2D b2, int typeB)
        {
            double lengthSquared = da.LengthSquared();
            if (lengthSquared == 0.0)
                return false;
            double s = ((b1 - a1) * da) / lengthSquared;
            double e = ((b2 - a1) * da) / lengthSquared;
            double low = (typeA & 1) != 0 ? double.NegativeInfinity : 0.0;
            double high = (typeA & 2) != 0 ? double.PositiveInfinity : 1.0;
            double min = Math.Min(s, e), max = Math.Max(s, e);
            if ((typeB & 1) != 0) { if (s <= e) min = double.NegativeInfinity; else max = double.PositiveInfinity; }
            if ((typeB & 2) != 0) { if (s <= e) max = double.PositiveInfinity; else min = double.NegativeInfinity; }
            return max >= low - 1e-12 && min <= high + 1e-12;
        }
    }
}
