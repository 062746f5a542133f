namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder057
{
    public static void cwby(IMessageLog log, string message, ErrorSeverity severity) => log.AddError(message, severity);
}
