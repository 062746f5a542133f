using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder082
    {
        public static DateTime? tlg(DataRecord record) => record.StartedAt;
    }
}
