namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3612
    {
        public static void sre(LicenseInfo2 info, bool value) => info.IsBlocked = value;
    }
}
