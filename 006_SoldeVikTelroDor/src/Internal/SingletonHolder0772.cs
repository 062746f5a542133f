namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0772
    {
        public static byte[] rvh(LicenseInfo info) => info.KeyBytes;
    }
}
