using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder076
    {
        public static TimeSpan? tku(DataRecord record) => record.Timeout;
    }
}
