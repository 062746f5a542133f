using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Converts a number to text in a culture.
/// </summary>
internal static class SingletonHolder3345
{
    public static string ToString(ref int value, IFormatProvider provider) => value.ToString(provider);

    public static string cofo(ref int value, IFormatProvider provider) => value.ToString(provider);
}
