namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder249
    {
        public static void pfr(StyleDefinition style, LabelStyle labelStyle) => style.LabelStyle = labelStyle;
    }
}
