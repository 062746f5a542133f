using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The error of an input that can't be processed.
/// </summary>
internal static class StaticInstanceHolder494
{
    public static InvalidOperationException Create(string message) => new InvalidOperationException(message);
}
