namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1842
    {
        public static int? Invoke(DataRecord record) => record.Version;
    }
}
