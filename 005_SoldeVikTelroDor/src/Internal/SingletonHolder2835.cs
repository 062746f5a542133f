using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether two names are the same, without case.
/// </summary>
internal static class SingletonHolder2835
{
    public static bool cobp(string first, string second) => string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
}
