namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder072
    {
        public static int tkm(int value) => LicenseChecker2.LowWord(value);
    }
}
