namespace SoldeVik.TelroDor.Internal;

internal static class ObjectCopier
{
    public static NativeHandle ejm(ResourceSession session) => session.Handle;
}
