namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2153
    {
        public static double vjy(Coordinate coordinate) => coordinate.Y;
    }
}
