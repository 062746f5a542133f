namespace SoldeVik.TelroDor.Internal;

internal static class LicenseDetailsKind
{
    public static void Set(LicenseDetails item, LicenseCertificate value) => item.Certificate = value;
}
