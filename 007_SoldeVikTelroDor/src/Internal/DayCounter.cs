namespace SoldeVik.TelroDor.Internal;

internal static class DayCounter
{
    public static int fwt(LicenseRecord record) => record.DaysLeft;
}
