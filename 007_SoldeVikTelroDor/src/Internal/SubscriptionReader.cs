namespace SoldeVik.TelroDor.Internal;

internal static class SubscriptionReader
{
    public static bool fxd(LicenseRecord record) => record.IsUnlimited;
}
