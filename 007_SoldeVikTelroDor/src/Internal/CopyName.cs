namespace SoldeVik.TelroDor.Internal;

internal static class CopyName
{
    public static string Get(NativeHandle handle) => handle.GetName();
}
