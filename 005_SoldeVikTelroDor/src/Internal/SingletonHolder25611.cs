namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text shown for a true value.
/// </summary>
internal static class SingletonHolder25611
{
    public static string GetText() => bool.TrueString;
}
