using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Thrown where a KML element lacks what it must hold (a style map pair with neither a style URL nor a style).
/// </summary>
internal sealed class KmlValidationException : Exception
{
}
