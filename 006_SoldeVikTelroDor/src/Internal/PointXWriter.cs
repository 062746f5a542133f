namespace SoldeVik.TelroDor.Internal
{
    internal static class PointXWriter
    {
        public static void SetX(Point point, double x) => point.X = x;
    }
}
