using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder035
    {
        public static bool TryGetValue(Dictionary<string, object> values, string name, out object value) => values.TryGetValue(name, out value);
    }
}
