namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder108
    {
        public static bool tng(LicenseChecker2 checker) => checker.IsLocked;
    }
}
