namespace SoldeVik.TelroDor.Internal;

internal static class DaysLeftReader
{
    public static int fwz(LicenseRecord record) => record.ExpiryDaysLeft;
}
