namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder100
    {
        public static int tmq(LicenseChecker2 checker) => checker.UsedSeats;
    }
}
