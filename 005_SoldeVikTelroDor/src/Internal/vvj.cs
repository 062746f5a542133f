namespace SoldeVik.TelroDor.Internal;

internal static class vvj
{
    public static void drqu(IMessageLog log, string message, WarningLevel level) => log.AddWarning(message, level);
}
