using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SpanBefore
{
    public static bool Check(TimeSpan first, TimeSpan second) => first < second;
}
