using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder124
    {
        public static IEnumerable<KmlFeature> owb(INamedCollection collection) => collection.Entries;
    }
}
