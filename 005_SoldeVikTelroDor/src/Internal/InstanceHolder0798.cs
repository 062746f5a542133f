using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Converts a value to text in a culture.
/// </summary>
internal static class InstanceHolder0798
{
    public static string ToString(object value, IFormatProvider provider) => Convert.ToString(value, provider);
}
