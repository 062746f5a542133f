/*
 * Pairs a message text with a severity; the constructor sets both once and they cannot change
 * afterwards.
 */
namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class ViewModelMessage
{
    public ViewModelMessage(string message, ViewModelMessageSeverity severity)
    {
        Message = message;
        Severity = severity;
    }

    public string Message { get; }
    public ViewModelMessageSeverity Severity { get; }
}
