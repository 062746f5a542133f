namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3512
    {
        public static LicenseInfo2 sqk() => new LicenseInfo2();
    }
}
