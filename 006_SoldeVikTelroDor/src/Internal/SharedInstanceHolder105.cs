namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder105
    {
        public static bool tna(LicenseChecker2 checker) => checker.IsPerpetual;
    }
}
