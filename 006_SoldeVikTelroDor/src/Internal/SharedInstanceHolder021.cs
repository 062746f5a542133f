namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder021
    {
        public static bool tgm(LicenseChecker2.ExpiryChecker expiryChecker, LicenseChecker2 checker, string key, bool force) => expiryChecker.IsTrialExpiredCheck(checker, key, force);
    }
}
