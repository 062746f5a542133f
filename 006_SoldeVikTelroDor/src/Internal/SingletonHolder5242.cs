namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5242
    {
        public static bool tec(DataRecord record) => LicenseChecker2.IsKindFour(record);
    }
}
