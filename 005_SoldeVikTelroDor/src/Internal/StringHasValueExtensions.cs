namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a text holds any character.
/// </summary>
internal static class StringHasValueExtensions
{
    public static bool HasValue(this string text) => !string.IsNullOrEmpty(text);
}
