using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Builds the exception for arguments that don't fit together.
/// </summary>
internal static class StaticInstanceHolder340
{
    public static ArgumentException CreateException(string message) => new ArgumentException(message);
}
