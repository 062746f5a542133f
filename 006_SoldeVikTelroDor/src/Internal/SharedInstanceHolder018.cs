namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder018
    {
        public static void tgg(DataRecord record) => record.Dispose();
    }
}
