namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder107
    {
        public static bool tne(LicenseChecker2 checker) => checker.IsOffline;
    }
}
