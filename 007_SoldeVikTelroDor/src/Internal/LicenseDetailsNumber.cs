namespace SoldeVik.TelroDor.Internal;

internal static class LicenseDetailsNumber
{
    public static void Set(LicenseDetails item, int value) => item.Seats = value;
}
