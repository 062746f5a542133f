using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Builds the exception for a missing argument.
/// </summary>
internal static class StaticInstanceHolder220
{
    public static ArgumentNullException cqmo(string paramName) => new ArgumentNullException(paramName);

    public static ArgumentNullException CreateNullException(string paramName) => new ArgumentNullException(paramName);

    public static ArgumentNullException CreateException(string paramName) => new ArgumentNullException(paramName);
}
