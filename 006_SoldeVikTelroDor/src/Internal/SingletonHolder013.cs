using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder013
    {
        public static Dictionary<AttributeField, object> CreateDictionary() => new Dictionary<AttributeField, object>();
    }
}
