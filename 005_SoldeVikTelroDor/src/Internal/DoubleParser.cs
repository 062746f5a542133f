using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Parses a double-precision number.
/// </summary>
internal static class DoubleParser
{
    public static bool TryParse(string text, NumberStyles style, IFormatProvider provider, out double result) => double.TryParse(text, style, provider, out result);
}
