using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DateSpan
{
    public static TimeSpan Between(ref DateTime end, DateTime start) => end.Subtract(start);
}
