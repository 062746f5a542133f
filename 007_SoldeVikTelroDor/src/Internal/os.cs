namespace SoldeVik.TelroDor.Internal;

internal static class os
{
    public static ResourceSession ede(CachedResource resource, byte[] data) => resource.Fetch(data);
}
