using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder040
    {
        public static Dictionary<Type, FieldType> CreateTypeMap() => new Dictionary<Type, FieldType>();
    }
}
