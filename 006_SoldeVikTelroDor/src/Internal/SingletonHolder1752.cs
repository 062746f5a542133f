using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1752
    {
        public static TimeSpan Invoke(DateTime left, DateTime right) => left - right;
        public static TimeSpan scv(DateTime left, DateTime right) => left - right;
    }
}
