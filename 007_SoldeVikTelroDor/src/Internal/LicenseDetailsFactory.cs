namespace SoldeVik.TelroDor.Internal;

internal static class LicenseDetailsFactory
{
    public static LicenseDetails Create() => new LicenseDetails();
}
