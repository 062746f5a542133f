using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Parses a single-precision number.
/// </summary>
internal static class SingleParser
{
    public static bool TryParse(string text, NumberStyles style, IFormatProvider provider, out float result) => float.TryParse(text, style, provider, out result);
}
