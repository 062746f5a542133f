namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The first index in a text of any of the given characters (-1 when none).
/// </summary>
internal static class SingletonHolder4828
{
    public static int djnb(string text, char[] characters) => text.IndexOfAny(characters);
}
