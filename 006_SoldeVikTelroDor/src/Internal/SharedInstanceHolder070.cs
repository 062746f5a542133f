namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder070
    {
        public static int tki(int value) => LicenseChecker2.HighWord(value);
    }
}
