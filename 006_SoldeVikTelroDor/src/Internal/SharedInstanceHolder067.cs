namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder067
    {
        public static ProcessingMode tkc(DataRecord record) => record.Mode;
    }
}
