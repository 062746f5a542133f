namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder101
    {
        public static bool tms(LicenseChecker2 checker) => checker.IsTrial;
    }
}
