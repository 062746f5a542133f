using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reports an exception that a command or a helper caught: it is written to the part's log under the caller's title.
/// </summary>
internal static class ExceptionReportExtensions
{
    public static void Report(this Exception exception, string title) => Log.Error(exception, title);
}
