namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder073
    {
        public static string tko(DataRecord record) => record.Description;
    }
}
