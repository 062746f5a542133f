namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder004
    {
        public static int tfe(DataRecord record) => LicenseChecker2.GetInt(record);
    }
}
