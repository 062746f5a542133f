using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1672
    {
        public static Guid Invoke(DataRecord record) => record.Identifier;
        public static Guid scf(DataRecord record) => record.Identifier;
    }
}
