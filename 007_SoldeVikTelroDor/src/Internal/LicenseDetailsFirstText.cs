namespace SoldeVik.TelroDor.Internal;

internal static class LicenseDetailsFirstText
{
    public static void Set(LicenseDetails item, string value) => item.ProductId = value;
}
