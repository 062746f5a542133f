using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder063
    {
        public static TimeSpan? tju(DataRecord record, string name) => record.ReadInterval(name);
    }
}
