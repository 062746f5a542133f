using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether two names are the same, without case.
/// </summary>
internal static class Slot248
{
    public static bool cpbc(string first, string second) => string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
}
