namespace SoldeVik.TelroDor.Internal;

internal static class NamedSessionFactory
{
    public static ResourceSession Create(string key, CachedResource resource, string code, int number) => LicenseActivator.RequestActivationWithKey(key, resource, code, number);
}
