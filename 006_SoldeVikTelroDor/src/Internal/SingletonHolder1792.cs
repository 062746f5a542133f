namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1792
    {
        public static int Invoke(DataSource source, string name) => source.GetKind(name);
    }
}
