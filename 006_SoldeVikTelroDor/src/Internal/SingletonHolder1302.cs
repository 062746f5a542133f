using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1302
    {
        public static DateTime Invoke(DateTime value, TimeSpan span) => value + span;
    }
}
