namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1522
    {
        public static LookupFlags Invoke(DataRecord record) => record.Flags;
    }
}
