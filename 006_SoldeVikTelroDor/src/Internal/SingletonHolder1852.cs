using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1852
    {
        public static TimeSpan Invoke(int days) => TimeSpan.FromDays(days);
    }
}
