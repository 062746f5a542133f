namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds a warning to a message log.
/// </summary>
internal static class WarningMessageWriter
{
    public static void AddWarning(IMessageLog log, string message, WarningLevel level) => log.AddWarning(message, level);
}
