namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2163
    {
        public static double vka(Coordinate coordinate) => coordinate.Z;
    }
}
