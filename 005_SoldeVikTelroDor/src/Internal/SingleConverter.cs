using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Converts a value to a single-precision number in a culture.
/// </summary>
internal static class SingleConverter
{
    public static float ToSingle(object value, IFormatProvider provider) => Convert.ToSingle(value, provider);
}
