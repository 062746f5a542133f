namespace SoldeVik.TelroDor.Internal
{
    internal static class PointYWriter
    {
        public static void SetY(Point point, double y) => point.Y = y;
    }
}
