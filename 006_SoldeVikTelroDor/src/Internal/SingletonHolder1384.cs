namespace SoldeVik.TelroDor.Internal
{
    // The point of the line from a to b nearest to the given point; bit 1 of the line type extends the line before a, bit 2 past b.
    internal static class SingletonHolder1384
    {
        public static void GetClosestPointOnLine(Vector2D point, Vector2D a, Vector2D b, ref Vector2D closest, int lineType)
        {
            Vector2D direction = b - a;
            double lengthSquared = direction.LengthSquared();
            double t = lengthSquared == 0.0 ? 0.0 : ((point - a) * direction) / lengthSquared;
            if ((lineType & 1) == 0 && t < 0.0)
                t = 0.0;
            if ((lineType & 2) == 0 && t > 1.0)
                t = 1.0;
            closest = a + direction * t;
        }
    }
}
