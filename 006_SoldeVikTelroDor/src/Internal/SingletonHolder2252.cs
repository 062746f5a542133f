namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2252
    {
        public static byte[] sgs(IValueReader reader, int count) => reader.Read(count);
    }
}
