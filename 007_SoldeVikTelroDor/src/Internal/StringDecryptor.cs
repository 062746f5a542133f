namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The part's hidden strings stay hidden: nothing is decoded, the text is handed back as it is.
/// </summary>
internal static class StringDecryptor
{
    public static string DecryptString(string text, int key) => text;
}
