using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ExceptionFactory
{
    public static Exception Invoke(string message) => new ArgumentNullException(message);

    public static Exception Create(string message) => new ArgumentException(message);
}
