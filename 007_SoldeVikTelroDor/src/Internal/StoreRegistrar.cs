namespace SoldeVik.TelroDor.Internal;

internal static class StoreRegistrar
{
    public static void Register(ActivationContext store, string key, NativeHandle handle, RegistrationMode mode) => store.Register(key, handle, mode);
}
