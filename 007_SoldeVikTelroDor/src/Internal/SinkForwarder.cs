using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal;

internal static class SinkForwarder
{
    public static void emu(string message) => Logger.Debug(message);
}
