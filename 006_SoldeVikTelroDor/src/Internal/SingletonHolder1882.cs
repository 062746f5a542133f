namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1882
    {
        public static string Invoke(DataRecord record) => record.Note;
    }
}
