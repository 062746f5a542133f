namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2143
    {
        public static double vjw(Coordinate coordinate) => coordinate.X;
    }
}
