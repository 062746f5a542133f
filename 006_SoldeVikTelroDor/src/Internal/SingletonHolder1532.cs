namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1532
    {
        public static bool Invoke(DataRecord record, LookupFlags flags) => record.TrySave(flags);
    }
}
