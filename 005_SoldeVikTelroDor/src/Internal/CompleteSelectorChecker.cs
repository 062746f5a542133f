namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a parameter takes a value.
/// </summary>
internal static class CompleteSelectorChecker
{
    public static bool IsComplete(IParameter parameter) => parameter.Enabled;
}
