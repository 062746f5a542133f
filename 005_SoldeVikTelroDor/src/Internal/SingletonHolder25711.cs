namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text shown for a false value.
/// </summary>
internal static class SingletonHolder25711
{
    public static string GetText() => bool.FalseString;
}
