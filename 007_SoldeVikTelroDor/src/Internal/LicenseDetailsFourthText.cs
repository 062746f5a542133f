namespace SoldeVik.TelroDor.Internal;

internal static class LicenseDetailsFourthText
{
    public static void Set(LicenseDetails item, string value) => item.Edition = value;
}
