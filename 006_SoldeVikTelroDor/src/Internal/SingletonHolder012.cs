using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder012
    {
        public static void Add(List<object> values, object value) => values.Add(value);
    }
}
