using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0363
    {
        public static void uwd(List<KmlFeature> list, IEnumerable<KmlFeature> items) => list.AddRange(items);
    }
}
