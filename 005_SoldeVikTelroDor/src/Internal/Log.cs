using System;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal;

internal static class Log
{
    public static void Info(string format, params object[] args) => Logger.Info(format, args);

    public static void Information(string message) => Logger.Info(message);

    public static void Debug(string format, params object[] args) => Logger.Debug(format, args);

    public static void Debug(Exception ex, string title) => Logger.Debug(ex, title);

    public static void Warning(string format, params object[] args) => Logger.Warning(format, args);

    public static void Warning(Exception ex, string title) => Logger.Warning(ex, title);

    public static void Error(Exception ex) => Logger.Error(ex);

    public static void Error(Exception ex, string title) => Logger.Error(ex, title);

    public static void Error(Exception ex, string format, params object[] args) => Logger.Error(ex, format, args);

    public static void Error(string format, params object[] args) => Logger.Error(format, args);

    public static void Fatal(Exception ex, string title) => Logger.Fatal(ex, title);

    public static void Exception(Exception ex) => Logger.Error(ex);

    public static void Exception(Exception ex, string title) => Logger.Error(ex, title);

    public static void HandleException(Exception ex, string title) => Logger.Error(ex, title);
}
