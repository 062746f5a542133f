using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0503
    {
        public static bool uxf(ref List<KmlFeature>.Enumerator enumerator) => enumerator.MoveNext();
    }
}
