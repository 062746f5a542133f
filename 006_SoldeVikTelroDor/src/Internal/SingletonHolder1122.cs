namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1122
    {
        public static object Invoke(DataSource source, int id) => source.GetValue(id);
    }
}
