namespace SoldeVik.TelroDor.Internal;

internal static class StringEmptyChecker
{
    public static bool IsNullOrEmpty(string text) => string.IsNullOrEmpty(text);
}
