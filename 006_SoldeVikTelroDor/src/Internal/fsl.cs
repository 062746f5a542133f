namespace SoldeVik.TelroDor.Internal
{
    internal static class fsl
    {
        public static void ygc(PolygonShape shape, Point[] points) => shape.AddPoints(points);
    }
}
