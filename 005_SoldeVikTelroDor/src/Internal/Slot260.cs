namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a text is null, empty or white space.
/// </summary>
internal static class Slot260
{
    public static bool cpca(string text) => string.IsNullOrWhiteSpace(text);
}
