using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder003
    {
        public static bool TryGetValue(Dictionary<Type, FieldType> map, Type type, out FieldType fieldType) => map.TryGetValue(type, out fieldType);
    }
}
