namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a text of characters.
/// </summary>
internal static class StringFactory
{
    public static string Create(char[] chars) => new string(chars);
}
