namespace SoldeVik.TelroDor.Internal
{
    internal static class fso
    {
        public static PolylineGeometry ygi(Point[] points) => new PolylineGeometry(points);
    }
}
