namespace SoldeVik.TelroDor.Internal;

internal static class zok
{
    public static bool dzci(IMessageLog log) => log.HasWarnings;
}
