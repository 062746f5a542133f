namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3582
    {
        public static void sqy(LicenseInfo2 info, int value) => info.MaxActivations = value;
    }
}
