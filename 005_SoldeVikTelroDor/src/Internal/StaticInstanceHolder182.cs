namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder182
{
    public static void cqjq(global::Licensing.ILicenseService service, string key, string value) => service.SetText(key, value);
}
