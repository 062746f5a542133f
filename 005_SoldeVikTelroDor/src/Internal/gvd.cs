namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a text is null or empty.
/// </summary>
internal static class gvd
{
    public static bool cnwv(string text) => string.IsNullOrEmpty(text);
}
