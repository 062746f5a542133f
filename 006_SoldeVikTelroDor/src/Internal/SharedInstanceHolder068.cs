namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder068
    {
        public static string tke(DataRecord record) => record.Name;
    }
}
