using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Converts a value to a double-precision number in a culture.
/// </summary>
internal static class SingletonHolder3869
{
    public static double ToDouble(object value, IFormatProvider provider) => Convert.ToDouble(value, provider);
}
