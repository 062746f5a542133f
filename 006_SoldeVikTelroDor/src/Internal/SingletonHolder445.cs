namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder445
    {
        public static void puu(IconStyle style, float? scale) => style.Scale = scale;
    }
}
