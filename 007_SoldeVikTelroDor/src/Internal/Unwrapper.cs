namespace SoldeVik.TelroDor.Internal;

internal static class Unwrapper
{
    public static bool eoa(NativeHandle handle) => handle.IsValid();
}
