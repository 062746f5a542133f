using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The error of a tool's input that can't be processed (an empty extent, no features to read).
/// </summary>
internal sealed class ArcInputException : Exception
{
    public ArcInputException(string message) : base(message) { }
}
