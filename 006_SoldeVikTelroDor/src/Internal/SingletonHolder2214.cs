namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2214
    {
        public static double wzy(Point point) => point.Y;

        public static double GetY(Point point) => point.Y;
    }
}
