using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder386
    {
        public static List<KmlFeature> pqf() => new List<KmlFeature>();
    }
}
