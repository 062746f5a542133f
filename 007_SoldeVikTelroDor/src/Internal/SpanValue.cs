using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SpanValue
{
    public static TimeSpan Get(ref TimeSpan? value) => value.Value;
}
