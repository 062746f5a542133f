using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DayCount
{
    public static TimeSpan ToSpan(int days) => TimeSpan.FromDays(days);
}
