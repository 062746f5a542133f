using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A field value as text.
/// </summary>
internal static class SingletonHolder1745
{
    public static string ToText(object value) => Convert.ToString(value);
}
