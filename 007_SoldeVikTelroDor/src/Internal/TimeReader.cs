using System;

namespace SoldeVik.TelroDor.Internal;

internal static class TimeReader
{
    public static long emg(ref DateTime date) => date.Ticks;
}
