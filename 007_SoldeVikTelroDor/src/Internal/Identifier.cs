namespace SoldeVik.TelroDor.Internal;

internal static class Identifier
{
    public static byte[] emy(CachedResource resource) => resource.Payload;
}
