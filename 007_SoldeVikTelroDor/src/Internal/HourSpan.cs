using System;

namespace SoldeVik.TelroDor.Internal;

internal static class HourSpan
{
    public static TimeSpan From(double hours) => TimeSpan.FromHours(hours);
}
