namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1713
    {
        public static string vgo(Coordinate coordinate) => coordinate.Format();
    }
}
