using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FeatureEnumeratorCurrent
    {
        public static KmlFeature GetCurrent(IEnumerator<KmlFeature> enumerator) => enumerator.Current;
    }
}
