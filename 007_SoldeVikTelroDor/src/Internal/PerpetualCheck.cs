namespace SoldeVik.TelroDor.Internal;

internal static class PerpetualCheck
{
    public static bool fwv(LicenseRecord record) => record.IsSubscription;
}
