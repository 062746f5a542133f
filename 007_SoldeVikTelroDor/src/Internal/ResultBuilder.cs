using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ResultBuilder
{
    public static DateTime eqo(ref DateTime time, int seconds) => time.AddSeconds(seconds);
}
