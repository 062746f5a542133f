using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Converts a value to text.
/// </summary>
internal static class InstanceHolder0479
{
    public static string ToText(object value) => Convert.ToString(value);
}
