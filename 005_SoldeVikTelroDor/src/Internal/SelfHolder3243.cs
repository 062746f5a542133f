using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A time of day on the given date.
/// </summary>
internal static class SelfHolder3243
{
    public static DateTime dwus(TimeOnly time, DateOnly date) => date.ToDateTime(time);
}
