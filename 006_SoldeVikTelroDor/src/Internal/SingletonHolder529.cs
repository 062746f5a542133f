namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder529
    {
        public static bool tem(DataRecord record) => LicenseChecker2.IsStateOne(record);
    }
}
