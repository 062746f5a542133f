using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes a date without time as round-trip text.
/// </summary>
internal static class DateOnlyFormatter
{
    public static string Format(ref DateOnly value) => value.ToString("O");
}
