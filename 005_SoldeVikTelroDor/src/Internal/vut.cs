namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A validation result holding one warning.
/// </summary>
internal static class vut
{
    public static IMessageLog drpo(string message, WarningLevel level) => ValidationHelpers.FromWarning(message, level);
}
