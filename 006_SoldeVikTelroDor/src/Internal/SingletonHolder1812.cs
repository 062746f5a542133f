namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1812
    {
        public static int Invoke(DataSource source) => source.GetFlags();
    }
}
