namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5074
    {
        public static void xvy(ExportOptions3 options, bool value) => options.UseSpatialIndex = value;
    }
}
