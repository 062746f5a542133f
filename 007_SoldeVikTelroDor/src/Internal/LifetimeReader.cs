namespace SoldeVik.TelroDor.Internal;

internal static class LifetimeReader
{
    public static bool fxf(LicenseRecord record) => record.TrialLimited;
}
