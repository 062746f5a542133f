namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0922
    {
        public static byte[] rwl(ProtectedCredential credential, byte[] data) => credential.Encrypt(data);
    }
}
