using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder023
    {
        public static void tgq(string message) => Logger.Info(message);
    }
}
