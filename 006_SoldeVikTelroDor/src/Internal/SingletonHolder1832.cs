using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1832
    {
        public static TimeSpan? Invoke(DataRecord record) => record.Expiry;
    }
}
