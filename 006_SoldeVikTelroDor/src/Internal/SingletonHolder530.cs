namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder530
    {
        public static bool teo(DataRecord record) => LicenseChecker2.IsStateTwo(record);
    }
}
