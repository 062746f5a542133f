namespace SoldeVik.TelroDor.Internal
{
    internal static class gek
    {
        public static void zea(PolygonShape shape, Point[] points) => shape.AddPoints(points);
    }
}
