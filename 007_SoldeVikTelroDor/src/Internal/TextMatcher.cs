namespace SoldeVik.TelroDor.Internal;

internal static class TextMatcher
{
    public static bool Matches(string text, string value) => text.Contains(value);

    public static bool eam(string text, string prefix) => text != null && text.StartsWith(prefix);
}
