using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Logs an error with its message's format and arguments.
/// </summary>
internal static class InstanceHolder01111
{
    public static void LogError(Exception exception, string format, object[] args) => Log.Error(exception, format, args);
}
