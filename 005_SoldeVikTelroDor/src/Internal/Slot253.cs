using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Compares two strings with the given comparison.
/// </summary>
internal static class Slot253
{
    public static bool StringEquals(string a, string b, StringComparison comparison) => string.Equals(a, b, comparison);
}
