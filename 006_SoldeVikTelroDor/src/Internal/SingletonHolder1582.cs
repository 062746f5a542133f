namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1582
    {
        public static ProtectedCredential Invoke(DataRecord record) => record.Parent;
    }
}
