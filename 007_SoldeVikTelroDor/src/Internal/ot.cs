namespace SoldeVik.TelroDor.Internal;

internal static class ot
{
    public static LicenseException edg(string message, ObriNo.Licensing.Core.ActivationError error) => new LicenseException(message, error);
}
