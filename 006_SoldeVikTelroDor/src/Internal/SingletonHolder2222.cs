namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2222
    {
        public static byte[] sgm(ICipherSession session, byte[] key, byte[] data, string id) => session.Encrypt(key, data, id);
    }
}
