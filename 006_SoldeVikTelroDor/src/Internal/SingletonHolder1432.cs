namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1432
    {
        public static bool Invoke(DataRecord record) => record.TryInvalidate();
    }
}
