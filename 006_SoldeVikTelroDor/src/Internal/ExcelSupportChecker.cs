namespace SoldeVik.TelroDor.Internal
{
    internal static class ExcelSupportChecker
    {
        public static bool IsInstalled() => OfficeEnvironment.HasSupportedExcelVersion();
    }
}
