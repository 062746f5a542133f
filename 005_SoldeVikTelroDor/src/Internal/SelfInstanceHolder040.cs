namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder040
{
    public static bool fbpq(IMessageLog log, WarningLevel level) => log.HasWarning(level);
}
