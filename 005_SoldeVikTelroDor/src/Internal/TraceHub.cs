namespace SoldeVik.TelroDor.Internal;

internal static class TraceHub
{
	public static INotifier CurrentSink { get; set; }

	public static bool IsEnabled { get; set; }

	internal static void Write(string message)
	{
		INotifier sink = StaticInstanceHolder185.cqjw();
		if (sink != null)
		{
			StaticInstanceHolder186.cqjy(sink, message);
		}
	}
}
