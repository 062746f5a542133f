using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder090
    {
        public static long tlw(ref DateTime date) => date.Ticks;
    }
}
