namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5054
    {
        public static void xvu(ExportOptions3 options, bool value) => options.PreserveCurves = value;
    }
}
