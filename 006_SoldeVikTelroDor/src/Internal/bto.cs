namespace SoldeVik.TelroDor.Internal
{
    internal static class bto
    {
        public static void qic(IconStyle style, Icon icon) => style.Icon = icon;
    }
}
