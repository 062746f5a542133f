using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder034
    {
        public static bool TryGetValue(Dictionary<FieldCode, object> values, FieldCode code, out object value) => values.TryGetValue(code, out value);
    }
}
