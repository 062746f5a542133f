using System;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes an exception to the part's log.
/// </summary>
internal static class ExceptionLogger
{
    public static void Log(Exception exception, string title) => Logger.Error(exception, title);
}
