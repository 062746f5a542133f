namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1402
    {
        public static void Invoke(DataRecord record) => record.ProcessRelated();
    }
}
