namespace SoldeVik.TelroDor.Internal
{
    internal static class PolylineBuilder
    {
        public static PolylineGeometry Build(Point[] points) => new PolylineGeometry(points);
    }
}
