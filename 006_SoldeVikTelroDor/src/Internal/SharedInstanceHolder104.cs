namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder104
    {
        public static bool tmy(LicenseChecker2 checker) => checker.IsSubscription;
    }
}
