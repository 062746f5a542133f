namespace SoldeVik.TelroDor.Internal;

internal static class HandleMode
{
    public static int Get(NativeHandle handle) => handle.GetMode();
}
