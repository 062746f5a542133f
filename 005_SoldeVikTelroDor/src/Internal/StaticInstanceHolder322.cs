using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the exception an export throws.
/// </summary>
internal static class StaticInstanceHolder322
{
    public static InvalidOperationException CreateException(string message) => new InvalidOperationException(message);
}
