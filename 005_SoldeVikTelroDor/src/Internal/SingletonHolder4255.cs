namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Takes part of a text.
/// </summary>
internal static class SingletonHolder4255
{
    public static string Substring(string text, int startIndex, int length) => text.Substring(startIndex, length);
}
