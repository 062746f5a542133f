using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ElapsedSpan
{
    public static TimeSpan Get(ResourceSession session) => session.ElapsedTime;
}
