using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DaySpan
{
    public static TimeSpan From(double days) => TimeSpan.FromDays(days);
}
