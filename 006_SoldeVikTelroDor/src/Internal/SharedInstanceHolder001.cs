namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder001
    {
        public static int tey(DataRecord record) => LicenseChecker2.GetSecondsOrMax(record);
    }
}
