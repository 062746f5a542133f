using System;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Logs an exception with its title.
/// </summary>
internal static class SingletonHolder0384
{
    public static void LogError(Exception ex, string title) => Logger.Error(ex, title);
}
