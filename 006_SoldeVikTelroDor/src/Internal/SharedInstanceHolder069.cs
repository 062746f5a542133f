namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder069
    {
        public static string tkg(DataRecord record) => record.Title;
    }
}
