namespace SoldeVik.TelroDor.Internal;

internal static class GraceReader
{
    public static bool fxj(LicenseRecord record) => record.PerpetualLimited;
}
