namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder315
    {
        public static float? pkt(IconStyle style) => style.Heading;
    }
}
