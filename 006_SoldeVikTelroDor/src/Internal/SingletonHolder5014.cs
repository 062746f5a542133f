namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5014
    {
        public static void xvm(ExportOptions3 options, double value) => options.Tolerance = value;
    }
}
