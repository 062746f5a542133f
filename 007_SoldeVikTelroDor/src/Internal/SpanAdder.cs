using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SpanAdder
{
    public static TimeSpan Add(TimeSpan first, TimeSpan second) => first + second;
}
