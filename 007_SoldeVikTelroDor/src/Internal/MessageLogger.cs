using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal;

internal static class MessageLogger
{
    public static void Log(string format, object[] args) => Logger.Info(format, args);
}
