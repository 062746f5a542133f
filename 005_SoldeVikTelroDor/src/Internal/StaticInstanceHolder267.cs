using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hashes a text without regard to case (as the key compares it).
/// </summary>
internal static class StaticInstanceHolder267
{
    public static int ComputeHash(string text) => StringComparer.OrdinalIgnoreCase.GetHashCode(text);
}
