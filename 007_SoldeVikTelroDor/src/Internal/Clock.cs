using System;

namespace SoldeVik.TelroDor.Internal;

internal static class Clock
{

    public static DateTime Now() => DateTime.Now;
}
