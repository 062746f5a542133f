using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1182
    {
        public static DateTime? Invoke(DataRecord record) => record.CreatedAt;
    }
}
