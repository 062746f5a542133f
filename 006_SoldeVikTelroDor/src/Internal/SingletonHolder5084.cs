namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5084
    {
        public static void xwa(GeometryBlockSource source, ExportOptions3 options) => source.SetOptions(options);
    }
}
