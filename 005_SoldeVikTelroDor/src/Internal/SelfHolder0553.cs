namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0553
{
    public static bool dwaa(IMessageLog log, ErrorSeverity severity) => log.HasError(severity);
}
