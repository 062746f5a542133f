namespace SoldeVik.TelroDor.Internal;

internal static class vpr
{
    public static IMessageLog drfk(IMessageLog log) => log.Clone();
}
