namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2232
    {
        public static IValueReader sgo(ICipherSession session, byte[] key, byte[] data, string id) => session.OpenStream(key, data, id);
    }
}
