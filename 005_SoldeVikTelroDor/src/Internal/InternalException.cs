using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The exception the part throws when its own code meets a state it does not expect.
/// </summary>
internal sealed class InternalException : Exception
{
    private InternalException(string message)
        : base(message)
    {
    }

    public static InternalException Create(string message) => new InternalException(message);

    public static InternalException CreateDebug(string message) => new InternalException(message);
}
