namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Lower-cases a name.
/// </summary>
internal static class NameFormatter
{
    public static string Format(string text) => text.ToLower();
}
