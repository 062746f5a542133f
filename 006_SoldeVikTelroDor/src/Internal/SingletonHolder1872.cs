namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1872
    {
        public static object Invoke(DataSource source, string name) => source.Lookup(name);
    }
}
