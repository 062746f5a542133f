using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2332
    {
        public static void shi(List<byte> list, IEnumerable<byte> items) => list.AddRange(items);
    }
}
