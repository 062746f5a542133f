namespace SoldeVik.TelroDor.Internal;

internal static class HandleKind
{
    public static int Get(NativeHandle handle, string text) => handle.GetKind(text);
}
