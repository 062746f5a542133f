using System;

namespace SoldeVik.TelroDor.Internal;

internal static class BoundSpan
{
    public static TimeSpan Get(ResourceSession session) => session.Remaining;
}
