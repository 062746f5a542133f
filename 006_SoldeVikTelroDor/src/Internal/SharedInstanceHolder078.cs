namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder078
    {
        public static int? tky(DataRecord record) => record.Priority;
    }
}
