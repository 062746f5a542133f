using System;

namespace SoldeVik.TelroDor.Internal;

internal static class TimeQuery
{
    public static DateTime Shift(DateTime time, TimeSpan span) => time + span;

}
