namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5252
    {
        public static bool tee(DataRecord record) => LicenseChecker2.IsKindThree(record);
    }
}
