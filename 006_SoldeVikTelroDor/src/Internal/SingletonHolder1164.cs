using System;

namespace SoldeVik.TelroDor.Internal
{
    // Where a point lies against the line from a to b: 1 on it (2 left of it, 4 right of it); 128 on it behind a, 64 on it past b.
    internal static class SingletonHolder1164
    {
        public static int Classify(Vector2D point, Vector2D a, Vector2D b, Layout layout)
        {
            Vector2D direction = b - a;
            Vector2D offset = point - a;
            double cross = direction % offset;
            double tolerance = layout == Layout.Relative ? 1e-12 * Math.Max(direction.Length() * offset.Length(), 1.0) : 1e-12;
            if (cross > tolerance)
                return 2;
            if (cross < -tolerance)
                return 4;
            double along = direction * offset;
            if (along < 0.0)
                return 1 | 128;
            return along > direction.LengthSquared() ? 1 | 64 : 1;
        }
    }
}
