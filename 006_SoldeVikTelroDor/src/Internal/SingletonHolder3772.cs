namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3772
    {
        public static LicenseInfo ssk() => new LicenseInfo();
    }
}
