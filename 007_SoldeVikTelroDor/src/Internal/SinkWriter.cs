namespace SoldeVik.TelroDor.Internal;

internal static class SinkWriter
{
    public static void ems(LogSink sink, string message) => sink.Write(message);
}
