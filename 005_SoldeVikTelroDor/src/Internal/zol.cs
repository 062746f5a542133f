namespace SoldeVik.TelroDor.Internal;

internal static class zol
{
    public static void dzck(IMessageLog log, string message, WarningLevel level) => log.AddWarning(message, level);
}
