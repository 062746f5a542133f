using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Builds the exception for an invalid argument.
/// </summary>
internal static class SingletonHolder2776
{
    public static ArgumentException CreateArgumentException(string message, string paramName) => new ArgumentException(message, paramName);
}
