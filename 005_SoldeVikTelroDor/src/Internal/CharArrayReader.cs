namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a text's characters.
/// </summary>
internal static class CharArrayReader
{
    public static char[] ToCharArray(string text) => text.ToCharArray();
}
