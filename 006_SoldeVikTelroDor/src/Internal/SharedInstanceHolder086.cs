namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder086
    {
        public static ReadMode tlo(DataRecord record) => record.State;
    }
}
