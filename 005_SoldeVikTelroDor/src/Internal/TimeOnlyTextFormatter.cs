using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes a time of day as round-trip text.
/// </summary>
internal static class TimeOnlyTextFormatter
{
    public static string Format(ref TimeOnly value) => value.ToString("O");
}
