namespace SoldeVik.TelroDor.Internal;

internal static class ActiveSink
{
    public static LogSink emq() => LogRouter.IsEnabled ? LogRouter.Sink : null;
}
