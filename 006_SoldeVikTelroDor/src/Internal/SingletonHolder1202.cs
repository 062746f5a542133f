using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1202
    {
        public static DateTime? Invoke(DataRecord record) => record.StartedAt;
    }
}
