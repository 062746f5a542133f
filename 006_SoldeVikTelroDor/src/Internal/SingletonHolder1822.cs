namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1822
    {
        public static ProcessingMode Invoke(DataRecord record) => record.Mode;
    }
}
