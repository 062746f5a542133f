using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DateMath
    {
        public static DateTime Add(ref DateTime value, int days) => value.AddDays(days);
    }
}
