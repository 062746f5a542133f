namespace SoldeVik.TelroDor.Internal;

internal static class SaveExecutor
{
    public static int eqm(ActivationContext store, string code, NativeHandle license, string category, string label, string identifier, string path, double time) => store.Register(code, license, category, label, identifier, path, time);
}
