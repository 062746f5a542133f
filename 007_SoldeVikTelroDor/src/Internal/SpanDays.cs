using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SpanDays
{
    public static double Get(ref TimeSpan span) => span.TotalDays;
}
