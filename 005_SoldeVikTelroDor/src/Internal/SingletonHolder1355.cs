using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes a debug message to the log.
/// </summary>
internal static class SingletonHolder1355
{
    public static void Debug(string format, object[] args) => Logger.Debug(format, args);
    public static void cnqf(string format, object[] args) => Logger.Debug(format, args);
}
