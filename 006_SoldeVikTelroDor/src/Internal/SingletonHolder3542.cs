namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3542
    {
        public static void sqq(LicenseInfo2 info, string value) => info.CustomerName = value;
    }
}
