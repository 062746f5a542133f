using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1983
    {
        public static bool viq(ref List<Coordinate>.Enumerator enumerator) => enumerator.MoveNext();
    }
}
