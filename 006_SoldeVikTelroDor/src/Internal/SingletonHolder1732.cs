using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1732
    {
        public static DateTime? Invoke(DataRecord record) => record.UpdatedAt;
    }
}
