using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder091
    {
        public static long tly(ref TimeSpan interval) => interval.Ticks;
    }
}
