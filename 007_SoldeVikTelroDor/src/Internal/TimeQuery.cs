using System;

namespace SoldeVik.TelroDor.Internal;

internal static class TimeQuery
{
    public static DateTime ehk(DateTime time, TimeSpan span) => time + span;
}
