namespace SoldeVik.TelroDor.Internal;

internal static class Disposer
{

    public static void Release(HookHandle handle) => handle.Dispose();
}
