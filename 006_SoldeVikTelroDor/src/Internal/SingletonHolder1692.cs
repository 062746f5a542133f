namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1692
    {
        public static bool Invoke(DataRecord record, LookupFlags flags) => record.TrySave(flags);
    }
}
