using System;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes a caught exception to the log.
/// </summary>
internal static class SingletonHolder0275
{
    public static void LogException(Exception ex) => Logger.Error(ex);
}
