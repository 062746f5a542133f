namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3592
    {
        public static void sra(LicenseInfo2 info, string value) => info.ActivationKey = value;
    }
}
