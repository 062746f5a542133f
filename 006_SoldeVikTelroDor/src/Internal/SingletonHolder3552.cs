namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3552
    {
        public static void sqs(LicenseInfo2 info, string value) => info.CompanyName = value;
    }
}
