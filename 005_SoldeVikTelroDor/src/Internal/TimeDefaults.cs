using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The time written for a GPX point whose feature has no time (the zero date).
/// </summary>
internal static class TimeDefaults
{
    public static DateTime Empty => default;
}
