using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2263
    {
        public static List<Schema> vku() => new List<Schema>();
    }
}
