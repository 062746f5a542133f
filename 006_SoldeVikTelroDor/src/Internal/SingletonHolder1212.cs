namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1212
    {
        public static int? Invoke(DataRecord record) => record.Rank;
    }
}
