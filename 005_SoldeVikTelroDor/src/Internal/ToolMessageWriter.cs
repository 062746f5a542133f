namespace SoldeVik.TelroDor.Internal;

internal static class ToolMessageWriter
{
    public static void Add(IToolMessages messages, string message) => messages.AddWarning(message);
}
