using System;

namespace SoldeVik.TelroDor.Internal;

internal static class PendingSpan
{
    public static TimeSpan? Get(ResourceSession session) => session.PendingTime;
}
