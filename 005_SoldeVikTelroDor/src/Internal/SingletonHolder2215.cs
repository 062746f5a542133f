namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a text is null, empty or white space (IsBlank), or null or empty (cnwv).
/// </summary>
internal static class SingletonHolder2215
{
    public static bool IsBlank(string text) => string.IsNullOrWhiteSpace(text);

    public static bool cnwv(string value) => string.IsNullOrEmpty(value);
}
