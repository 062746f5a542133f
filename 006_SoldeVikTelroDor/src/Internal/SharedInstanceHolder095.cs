using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder095
    {
        public static int tmg(ref DateTime date) => DateTime.DaysInMonth(date.Year, date.Month);
    }
}
