using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1342
    {
        public static TimeSpan? Invoke(DataRecord record) => record.CalculatedRemaining;
    }
}
