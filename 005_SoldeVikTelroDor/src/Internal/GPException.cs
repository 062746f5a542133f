using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A failure of the add-in's own work (reading a KML model, editing a domain), with its message.
/// </summary>
internal class GPException : Exception
{
    public GPException(string message) : base(message)
    {
    }
}
