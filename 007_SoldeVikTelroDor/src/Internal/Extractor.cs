namespace SoldeVik.TelroDor.Internal;

internal static class Extractor
{
    public static NativeHandle eny(ResourceSession session) => session.Handle;
}
