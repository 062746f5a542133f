namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder106
    {
        public static bool tnc(LicenseChecker2 checker) => checker.IsActivated;
    }
}
