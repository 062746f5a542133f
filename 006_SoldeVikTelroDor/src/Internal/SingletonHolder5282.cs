namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5282
    {
        public static bool tek(DataRecord record) => LicenseChecker2.IsActivatedOnline(record);
    }
}
