using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1782
    {
        public static TimeSpan Invoke(DataRecord record) => record.Elapsed;
    }
}
