using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1102
    {
        public static Guid Invoke(DataRecord record) => record.Identifier;
    }
}
