namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1562
    {
        public static byte[] Invoke(DataSource source, byte[] data) => source.Transform(data);
    }
}
