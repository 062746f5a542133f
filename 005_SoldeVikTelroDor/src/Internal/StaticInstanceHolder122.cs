using System;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder122
{
    public static DateTime cqfa(DateTime time, TimeSpan span) => time + span;
}
