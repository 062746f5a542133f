namespace SoldeVik.TelroDor.Internal;

internal static class ConnectionBinder
{
    public static void emw(CachedResource resource, byte[] payload) => resource.Payload = payload;
}
