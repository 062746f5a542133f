namespace SoldeVik.TelroDor.Internal;

internal static class ExpiryFlagReader
{
    public static bool fxh(LicenseRecord record) => record.SubscriptionLimited;
}
