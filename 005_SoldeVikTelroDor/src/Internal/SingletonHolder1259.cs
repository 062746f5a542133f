using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1259
{
    public static string GetLogsFolder(bool useShortVariant) => Logger.GetLogFolder(useShortVariant);
}
