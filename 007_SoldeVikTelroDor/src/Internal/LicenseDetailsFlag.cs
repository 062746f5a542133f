namespace SoldeVik.TelroDor.Internal;

internal static class LicenseDetailsFlag
{
    public static void Set(LicenseDetails item, bool value) => item.IsTrial = value;
}
