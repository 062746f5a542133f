namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder222
    {
        public static LineStyle pdp(StyleDefinition style) => style.LineStyle;
    }
}
