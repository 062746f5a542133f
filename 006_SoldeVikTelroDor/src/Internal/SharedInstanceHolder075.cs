using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder075
    {
        public static TimeSpan tks(DataRecord record) => record.Lapse;
    }
}
