namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1442
    {
        public static string Invoke(DataRecord record) => record.Note;
    }
}
