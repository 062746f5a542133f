using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal;

internal static class LogRouter
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static LogSink sink = null;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static bool isEnabled;

	public static LogSink Sink
	{
		get
		{
			return sink;
		}
		set
		{
			sink = value;
		}
	}

	public static bool IsEnabled
	{
		get
		{
			return isEnabled;
		}
		set
		{
			isEnabled = value;
		}
	}

	internal static void Log(string message)
	{
		LogSink activeSink = ActiveSink.emq();
		if (activeSink == null)
		{
			return;
		}
		SinkWriter.ems(activeSink, message);
	}
}
