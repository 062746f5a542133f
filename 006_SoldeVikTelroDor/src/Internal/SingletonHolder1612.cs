namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1612
    {
        public static DataRecord Invoke(DataRecord record, string name, int index) => record.Resolve(name, index);
    }
}
