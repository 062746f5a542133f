namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3782
    {
        public static void ssm(LicenseInfo info, byte[] value) => info.KeyBytes = value;
    }
}
