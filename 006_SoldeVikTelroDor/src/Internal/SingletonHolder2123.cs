namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2123
    {
        public static void vjs(Coordinate coordinate, double value) => coordinate.Y = value;
    }
}
