using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder041
    {
        public static void Add(Dictionary<Type, FieldType> map, Type type, FieldType fieldType) => map.Add(type, fieldType);
    }
}
