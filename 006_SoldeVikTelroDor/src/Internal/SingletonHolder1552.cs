namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1552
    {
        public static int? Invoke(DataRecord record) => record.Level;
    }
}
