namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2052
    {
        public static string sfe(ProtectedCredential credential) => credential.Text;
    }
}
