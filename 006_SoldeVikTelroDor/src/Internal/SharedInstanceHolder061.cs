namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder061
    {
        public static DataRecord tjq(DataRecord record) => record.Clone();
    }
}
