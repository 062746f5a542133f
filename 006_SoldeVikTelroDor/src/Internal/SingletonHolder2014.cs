namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2014
    {
        public static Point wyk(double x, double y) => new Point(x, y);

        public static Point CreatePoint(double x, double y) => new Point(x, y);
    }
}
