namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The length of a text (0 for none).
/// </summary>
internal static class StaticInstanceHolder256
{
    public static int cqpi(string text) => text?.Length ?? 0;
}
