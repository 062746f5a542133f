namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder103
    {
        public static int tmw(LicenseChecker2 checker) => checker.MaxSeats;
    }
}
