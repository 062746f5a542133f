using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder074
    {
        public static TimeSpan? tkq(DataRecord record) => record.Remaining;
    }
}
