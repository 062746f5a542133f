using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The angle of a rise over a run (the direction of a slope).
/// </summary>
internal static class SelfHolder2062
{
    public static double duyw(double rise, double run) => Math.Atan2(rise, run);
}
