using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1712
    {
        public static TimeSpan Invoke(DataRecord record) => record.Duration;
    }
}
