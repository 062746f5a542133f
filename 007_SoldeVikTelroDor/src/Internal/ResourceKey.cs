namespace SoldeVik.TelroDor.Internal;

internal static class ResourceKey
{
    public static string Get(CachedResource resource) => resource.Text;
}
