namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder060
    {
        public static bool tjo(LicenseChecker2 checker) => checker.IsManagerEnabled();
    }
}
