using System;

namespace SoldeVik.TelroDor.Internal;

internal static class TimeAdjuster
{
    public static DateTime Adjust(ref DateTime time) => time.ToUniversalTime();

}
