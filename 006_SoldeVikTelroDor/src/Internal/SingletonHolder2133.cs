namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2133
    {
        public static void vju(Coordinate coordinate, double value) => coordinate.Z = value;
    }
}
