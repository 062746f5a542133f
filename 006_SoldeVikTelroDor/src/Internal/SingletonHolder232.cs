namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder232
    {
        public static void pej(StyleDefinition style, PolyStyle polyStyle) => style.PolyStyle = polyStyle;
    }
}
