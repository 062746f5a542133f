namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder007
    {
        public static bool tfk(DataRecord record) => LicenseChecker2.HasFeatureA(record);
    }
}
