using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1029
{
    public static bool Matches(string first, string second) => string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
}
