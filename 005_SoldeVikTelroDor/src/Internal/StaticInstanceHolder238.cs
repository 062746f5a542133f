using System;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder238
{
    public static DateTime cqny(ref DateTime time, int seconds) => time.AddSeconds(seconds);
}
