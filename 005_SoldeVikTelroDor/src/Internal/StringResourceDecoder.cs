namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The part's hidden strings stay hidden: nothing is decoded, the text is handed back as it is.
/// </summary>
internal static class StringResourceDecoder
{
    public static string Decrypt(string text, int key) => text;

    public static string Decode(string text, int key) => text;
}
