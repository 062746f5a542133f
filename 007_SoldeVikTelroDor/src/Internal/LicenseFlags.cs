namespace SoldeVik.TelroDor.Internal;

internal static class LicenseFlags
{
    public static bool fwr(LicenseRecord record) => record.IsTrial;
}
