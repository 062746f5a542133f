using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1252
    {
        public static DateTime? Invoke(DataRecord record) => record.ExpiresAt;
    }
}
