namespace SoldeVik.TelroDor.Internal;

internal static class LicenseDetailsSecondText
{
    public static void Set(LicenseDetails item, string value) => item.CustomerName = value;
}
