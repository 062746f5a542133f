namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1702
    {
        public static OperationResult Invoke(DataRecord record, string name) => record.ReadCode(name);
    }
}
