namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder210
    {
        public static IconStyle pcr(StyleDefinition style) => style.IconStyle;
    }
}
