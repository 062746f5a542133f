using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FeatureSetFeaturesAccessor
    {
        // A feature set's features: a folder's or document's children, or a file's top features.
        public static IReadOnlyList<KmlFeature> GetFeatures(IFeatureSet featureSet) => featureSet is ContainerNode container ? container.Children : ((XmlEntryContainer)featureSet).Entries;
    }
}
