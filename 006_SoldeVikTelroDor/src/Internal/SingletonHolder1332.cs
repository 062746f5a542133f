using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1332
    {
        public static double Invoke(ref TimeSpan span) => span.TotalDays;
        public static double rzp(ref TimeSpan span) => span.TotalDays;
    }
}
