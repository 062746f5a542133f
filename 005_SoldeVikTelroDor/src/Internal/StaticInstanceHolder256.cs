namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a text's length.
/// </summary>
internal static class StaticInstanceHolder256
{
    public static int GetLength(string text) => text.Length;
}
