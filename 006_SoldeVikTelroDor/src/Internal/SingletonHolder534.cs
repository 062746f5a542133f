namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder534
    {
        public static string tew(DataRecord record) => LicenseChecker2.GetValue(record);
    }
}
