namespace SoldeVik.TelroDor.Internal;

internal static class Loader
{
    public static ResourceSession eno(NativeHandle handle, CachedResource resource, LoadMode state) => new ResourceSession(handle, resource, state);
}
