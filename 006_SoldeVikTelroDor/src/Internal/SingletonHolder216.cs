namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder216
    {
        public static void pdd(StyleDefinition style, IconStyle iconStyle) => style.IconStyle = iconStyle;
    }
}
