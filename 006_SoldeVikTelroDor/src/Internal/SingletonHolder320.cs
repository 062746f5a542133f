namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder320
    {
        public static Icon pld(IconStyle style) => style.Icon;
    }
}
