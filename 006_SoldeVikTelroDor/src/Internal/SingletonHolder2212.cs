namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2212
    {
        public static string sgk(ProtectedCredential credential) => credential.Text;
    }
}
