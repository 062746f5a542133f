namespace SoldeVik.TelroDor.Internal;

internal static class HandleLookup
{
    public static object Get(NativeHandle handle, string key) => handle.Lookup(key);
}
