namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder010
    {
        public static LicenseChecker2.ExpiryChecker tfq() => new LicenseChecker2.ExpiryChecker();
    }
}
