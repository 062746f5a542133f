namespace SoldeVik.TelroDor.Internal;

internal static class Disposer
{
    public static void ejk(HookHandle handle) => handle.Dispose();
}
