using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0473
    {
        public static KmlFeature uwz(ref List<KmlFeature>.Enumerator enumerator) => enumerator.Current;
    }
}
