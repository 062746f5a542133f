namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Compares two names.
/// </summary>
internal static class SingletonHolder2835
{
    public static bool cobp(string a, string b) => string.Equals(a, b);
using System;


/// Whether two names are the same, without case.
    public static bool cobp(string first, string second) => string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
}
