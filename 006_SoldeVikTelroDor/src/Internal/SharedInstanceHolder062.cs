namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder062
    {
        public static DataRecord tjs(LicenseChecker2 checker) => checker.CurrentLicense;
    }
}
