namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1512
    {
        public static bool Invoke(DataRecord record) => record.IsMatching();
    }
}
