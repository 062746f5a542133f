namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5272
    {
        public static bool tei(DataRecord record) => LicenseChecker2.IsKindTwo(record);
    }
}
