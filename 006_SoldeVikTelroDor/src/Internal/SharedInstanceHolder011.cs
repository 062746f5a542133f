namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder011
    {
        public static LicenseChecker2 tfs(LicenseChecker2.ExpiryChecker checker) => new LicenseChecker2(checker);
    }
}
