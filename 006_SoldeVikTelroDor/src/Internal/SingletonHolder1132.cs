namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1132
    {
        public static bool Invoke(DataRecord record) => record.IsActive;
    }
}
