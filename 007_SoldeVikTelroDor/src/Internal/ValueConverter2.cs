using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ValueConverter2
{
    public static TimeSpan eqi(ResourceSession session) => session.Duration;
}
