using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// An argument that the add-in can't work with (a KMZ archive that can't be unpacked), with the failure behind it.
/// </summary>
internal sealed class ArgumentGISException : ArgumentException
{
    private ArgumentGISException(string message, Exception innerException) : base(message, innerException)
    {
    }

    internal static ArgumentGISException Create(string message, Exception innerException) => new(message, innerException);
}
