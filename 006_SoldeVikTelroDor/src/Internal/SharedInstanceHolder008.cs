namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder008
    {
        public static bool tfm(DataRecord record) => LicenseChecker2.HasFeatureB(record);
    }
}
