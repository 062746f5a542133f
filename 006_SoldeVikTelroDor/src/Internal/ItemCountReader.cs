namespace SoldeVik.TelroDor.Internal
{
    internal static class ItemCountReader
    {
        public static int ygy(GeometryBase geometry) => geometry.PartCount;
    }
}
