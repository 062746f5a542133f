namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder229
    {
        public static PolyStyle ped(StyleDefinition style) => style.PolyStyle;
    }
}
