namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1592
    {
        public static string Invoke(ProtectedCredential credential) => credential.DisplayName;
    }
}
