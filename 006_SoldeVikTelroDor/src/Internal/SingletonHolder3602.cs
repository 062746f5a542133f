namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3602
    {
        public static void src(LicenseInfo2 info, string value) => info.HostId = value;
    }
}
