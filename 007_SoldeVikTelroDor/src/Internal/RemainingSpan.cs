using System;

namespace SoldeVik.TelroDor.Internal;

internal static class RemainingSpan
{
    public static TimeSpan? Get(ResourceSession session) => session.Interval;
}
