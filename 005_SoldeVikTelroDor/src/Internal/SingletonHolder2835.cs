namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Compares two names.
/// </summary>
internal static class SingletonHolder2835
{
    public static bool cobp(string a, string b) => string.Equals(a, b);
}
