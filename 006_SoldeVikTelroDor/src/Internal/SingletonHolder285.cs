using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder285
    {
        public static string pil(string separator, IEnumerable<string> values) => string.Join(separator, values);
    }
}
