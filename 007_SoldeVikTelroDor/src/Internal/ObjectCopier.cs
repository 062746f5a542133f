namespace SoldeVik.TelroDor.Internal;

internal static class ObjectCopier
{
    public static NativeHandle Copy(ResourceSession session) => session.Handle;

}
