namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5262
    {
        public static bool teg(DataRecord record) => LicenseChecker2.IsKindOne(record);
    }
}
