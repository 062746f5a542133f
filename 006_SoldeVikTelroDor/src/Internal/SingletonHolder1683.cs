namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1683
    {
        public static void vgi(Coordinate coordinate, string text, bool useSpaceSeparator) => coordinate.Parse(text, useSpaceSeparator);
    }
}
