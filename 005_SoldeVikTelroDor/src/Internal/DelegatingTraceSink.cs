namespace SoldeVik.TelroDor.Internal;

internal sealed class DelegatingTraceSink : INotifier
{
	public void SendMessage(string message)
	{
		StaticInstanceHolder187.cqka(message);
	}
}
