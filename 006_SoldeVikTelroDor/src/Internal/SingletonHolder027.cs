using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder027
    {
        public static List<SimpleData> GetSimpleData(KmlFeature feature) => feature.Features;
    }
}
