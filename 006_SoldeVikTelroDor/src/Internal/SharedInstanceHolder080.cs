namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder080
    {
        public static object tlc(DataRecord record, int id) => record[id];
    }
}
