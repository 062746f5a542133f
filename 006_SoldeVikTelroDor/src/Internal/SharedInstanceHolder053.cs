namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder053
    {
        public static bool tja(DataRecord record) => LicenseChecker2.IsNotNull(record);
    }
}
