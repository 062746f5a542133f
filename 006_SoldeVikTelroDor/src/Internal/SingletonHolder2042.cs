namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2042
    {
        public static byte[] sfc(ProtectedCredential credential) => credential.Bytes;
    }
}
