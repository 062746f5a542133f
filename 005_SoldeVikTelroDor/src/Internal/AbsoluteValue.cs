using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The absolute value of a number.
/// </summary>
internal static class AbsoluteValue
{
    public static double Of(double value) => Math.Abs(value);
}
