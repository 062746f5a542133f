namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2204
    {
        public static double wzw(Point point) => point.X;

        public static double GetX(Point point) => point.X;
    }
}
