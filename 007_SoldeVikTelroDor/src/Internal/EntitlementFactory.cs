namespace SoldeVik.TelroDor.Internal;

internal static class EntitlementFactory
{
    public static ResourceSession fnm(LicenseRecord record) => record.Session;
}
