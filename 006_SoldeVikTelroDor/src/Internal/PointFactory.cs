namespace SoldeVik.TelroDor.Internal
{
    internal static class PointFactory
    {
        public static Point Create() => new Point();
    }
}
