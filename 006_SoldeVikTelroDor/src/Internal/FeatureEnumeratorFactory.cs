using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FeatureEnumeratorFactory
    {
        public static IEnumerator<KmlFeature> GetEnumerator(IEnumerable<KmlFeature> features) => features.GetEnumerator();
    }
}
