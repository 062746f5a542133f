namespace SoldeVik.TelroDor.Internal
{
    internal static class bsy
    {
        public static void qgw(StyleMap pair, StyleDefinition style) => pair.Style = style;
    }
}
