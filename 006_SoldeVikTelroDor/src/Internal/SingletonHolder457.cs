using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder457
    {
        public static void pvs(List<KmlFeature> list, KmlFeature item) => list.Add(item);
    }
}
