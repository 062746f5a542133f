namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder34412
{
    public static void dyis(IMessageLog log, string message, ErrorSeverity severity) => log.AddError(message, severity);
}
