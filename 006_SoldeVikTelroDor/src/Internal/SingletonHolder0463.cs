using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0463
    {
        public static List<KmlFeature>.Enumerator uwx(List<KmlFeature> list) => list.GetEnumerator();
    }
}
