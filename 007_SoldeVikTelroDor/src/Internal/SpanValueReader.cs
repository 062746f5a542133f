using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SpanValueReader
{
    public static TimeSpan Get(ref TimeSpan? value) => value.Value;
}
