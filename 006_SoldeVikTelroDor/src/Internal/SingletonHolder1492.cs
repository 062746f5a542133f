namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1492
    {
        public static bool Invoke(DataRecord record) => record.TryInvalidate();
    }
}
