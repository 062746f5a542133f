using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder017
    {
        public static void Add(Dictionary<AttributeField, object> values, AttributeField field, object value) => values.Add(field, value);
    }
}
