namespace SoldeVik.TelroDor.Internal;

internal static class StoreUnregistrar
{
    public static void Unregister(ActivationContext store, string key, NativeHandle handle) => store.Unregister(key, handle);
}
