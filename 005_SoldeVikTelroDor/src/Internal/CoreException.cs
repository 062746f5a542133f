using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The error of a worker that has nothing to work on (no target features).
/// </summary>
internal sealed class CoreException : Exception
{
    public CoreException(string message) : base(message) { }
}
