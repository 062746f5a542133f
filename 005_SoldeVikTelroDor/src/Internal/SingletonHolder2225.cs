namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether two names are the same.
/// </summary>
internal static class SingletonHolder2225
{
    public static bool cnwx(string a, string b) => string.Equals(a, b);
}
