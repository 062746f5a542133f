namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder178
{
    public static string cqji(global::Licensing.ILicenseService service, string key) => service.GetText(key);
}
