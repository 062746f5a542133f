namespace SoldeVik.TelroDor.Internal;

internal static class Tracer
{
    public static PageSourceScope enq(CachedResource resource) => resource.Context;
}
