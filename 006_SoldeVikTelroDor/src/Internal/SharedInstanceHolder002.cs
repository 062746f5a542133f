namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder002
    {
        public static int tfa(DataRecord record) => LicenseChecker2.GetSeconds(record);
    }
}
