namespace SoldeVik.TelroDor.Internal;

internal static class Slot260
{
    public static bool cpca(string text) => string.IsNullOrEmpty(text);

    public static bool IsNullOrEmpty(string text) => string.IsNullOrEmpty(text);

    public static bool IsBlank(string text) => string.IsNullOrEmpty(text);
}
