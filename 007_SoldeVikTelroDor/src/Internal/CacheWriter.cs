namespace SoldeVik.TelroDor.Internal;

internal static class CacheWriter
{
    public static void emk(ActivationContext store, string key, string value) => store.Write(key, value);
}
