namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder531
    {
        public static string teq(DataRecord record) => LicenseChecker2.GetName(record);
    }
}
