namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1262
    {
        public static bool Invoke(DataRecord record) => record.IsLocked;
    }
}
