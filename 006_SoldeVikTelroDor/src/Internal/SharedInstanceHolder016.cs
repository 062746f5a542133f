namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder016
    {
        public static bool tgc(DataRecord record) => record.HasDuration;
    }
}
