using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1382
    {
        public static TimeSpan? Invoke(DataRecord record) => record.Remaining;
    }
}
