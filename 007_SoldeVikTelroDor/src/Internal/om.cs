namespace SoldeVik.TelroDor.Internal;

internal static class om
{
    public static byte[] ecw(CachedResource resource) => resource.Payload;
}
