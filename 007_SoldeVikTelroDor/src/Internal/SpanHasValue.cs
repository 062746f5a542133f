using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SpanHasValue
{
    public static bool Check(ref TimeSpan? value) => value.HasValue;
}
