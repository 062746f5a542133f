using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1622
    {
        public static TimeSpan Invoke(double hours) => TimeSpan.FromHours(hours);
    }
}
