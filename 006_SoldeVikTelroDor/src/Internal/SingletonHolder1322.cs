using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1322
    {
        public static TimeSpan Invoke(ref DateTime value, DateTime other) => value.Subtract(other);
    }
}
