namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder020
    {
        public static bool tgk(LicenseChecker2 checker, string key, bool activate) => checker.CheckLicenseKey(key, activate);
    }
}
