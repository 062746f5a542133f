namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1272
    {
        public static int? Invoke(DataRecord record) => record.Size;
    }
}
