namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a text's characters.
/// </summary>
internal static class SingletonHolder21110
{
    public static char[] ToCharArray(string text) => text.ToCharArray();
}
