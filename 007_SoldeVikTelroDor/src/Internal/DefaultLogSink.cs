namespace SoldeVik.TelroDor.Internal;

internal sealed class DefaultLogSink : LogSink
{
	public void Write(string message)
	{
		SinkForwarder.emu(message);
	}
}
