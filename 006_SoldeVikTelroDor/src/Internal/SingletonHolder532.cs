namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder532
    {
        public static string tes(DataRecord record) => LicenseChecker2.GetProduct(record);
    }
}
