using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1762
    {
        public static TimeSpan Invoke(double days) => TimeSpan.FromDays(days);
    }
}
