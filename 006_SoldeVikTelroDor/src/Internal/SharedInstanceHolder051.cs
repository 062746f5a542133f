namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder051
    {
        public static int tiw(LicenseChecker2 checker) => checker.Flags;
    }
}
