using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Numeric checks.
/// </summary>
internal static class MathUtils
{
    public static bool IsZero(double value) => Math.Abs(value) < double.Epsilon;
}
