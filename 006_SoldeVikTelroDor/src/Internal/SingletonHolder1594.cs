namespace SoldeVik.TelroDor.Internal
{
    // Position of the point's projection along the line from a to b as a ratio (0 at a, 1 at b); NaN off a line end that bit 1 or 2 doesn't extend.
    internal static class SingletonHolder1594
    {
        public static double GetLineParameter(Vector2D point, Vector2D a, Vector2D b, int flags)
        {
            Vector2D direction = b - a;
            double lengthSquared = direction.LengthSquared();
            if (lengthSquared == 0.0)
                return 0.0;
            double t = ((point - a) * direction) / lengthSquared;
            if ((t < 0.0 && (flags & 1) == 0) || (t > 1.0 && (flags & 2) == 0))
                return double.NaN;
            return t;
        }
    }
}
