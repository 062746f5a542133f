namespace SoldeVik.TelroDor.Internal;

internal static class SessionStore
{
    public static string ema(ActivationContext store, string key) => store.Read(key);
}
