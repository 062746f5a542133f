namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder085
    {
        public static bool tlm(DataRecord record) => LicenseChecker2.IsValidRecord(record);
    }
}
