namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder017
    {
        public static int? tge(DataRecord record) => record.Level;
    }
}
