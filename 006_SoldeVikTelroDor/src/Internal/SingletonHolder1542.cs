namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1542
    {
        public static bool Invoke(DataRecord record) => record.HasDuration;
    }
}
