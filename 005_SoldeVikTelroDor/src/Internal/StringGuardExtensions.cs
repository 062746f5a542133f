using System;

namespace SoldeVik.TelroDor.Internal;

internal static class StringGuardExtensions
{
    /// <summary>
    /// Hands the value back, or throws <see cref="ArgumentException"/> with the message when it is null or empty.
    /// </summary>
    public static string ThrowIfNullOrEmpty(this string value, string paramName, string message)
    {
        if (string.IsNullOrEmpty(value))
            throw new ArgumentException(message, paramName);
        return value;
    }
}
