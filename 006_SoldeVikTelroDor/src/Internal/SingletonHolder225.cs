namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder225
    {
        public static void pdv(StyleDefinition style, LineStyle lineStyle) => style.LineStyle = lineStyle;
    }
}
