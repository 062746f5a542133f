namespace SoldeVik.TelroDor.Internal;

internal static class HandleTransform
{
    public static byte[] Apply(NativeHandle handle, byte[] data) => handle.Transform(data);
}
