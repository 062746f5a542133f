namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A validation result holding one error.
/// </summary>
internal static class vpm
{
    public static IMessageLog drfa(string message, ErrorSeverity severity) => ValidationHelpers.FromError(message, severity);
}
