using System;

namespace SoldeVik.TelroDor.Internal;

internal static class LifetimeSpan
{
    public static TimeSpan? Get(ResourceSession session) => session.Interval;
}
