namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3572
    {
        public static void sqw(LicenseInfo2 info, FieldKind value) => info.Expiry = value;
    }
}
