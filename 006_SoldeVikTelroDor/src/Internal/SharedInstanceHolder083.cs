using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder083
    {
        public static DateTime? tli(DataRecord record) => record.ExpiresAt;
    }
}
