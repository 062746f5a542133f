namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Joins three texts.
/// </summary>
internal static class SingletonHolder1305
{
    public static string Join2(string a, string b, string c) => string.Concat(a, b, c);
}
