using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A date at midnight.
/// </summary>
internal static class SelfHolder3233
{
    public static DateTime dwuq(DateOnly date) => date.ToDateTime(TimeOnly.MinValue);
}
