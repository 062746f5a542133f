namespace SoldeVik.TelroDor.Internal;

internal static class DefaultSessionFactory
{
    public static ResourceSession Create(string key, CachedResource resource) => LicenseActivator.RequestActivation(key, resource);
}
