namespace SoldeVik.TelroDor.Internal;

internal static class LicenseDetailsThirdText
{
    public static void Set(LicenseDetails item, string value) => item.ExpiryText = value;
}
