namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder015
    {
        public static void tga(LicenseChecker2 checker) => checker.ClearCache();
    }
}
