namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2113
    {
        public static void vjq(Coordinate coordinate, double value) => coordinate.X = value;
    }
}
