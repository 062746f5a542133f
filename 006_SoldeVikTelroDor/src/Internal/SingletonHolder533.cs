namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder533
    {
        public static string teu(DataRecord record) => LicenseChecker2.GetDuration(record);
    }
}
