using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class KmlFeatureReader
    {
        public static IReadOnlyList<KmlFeature> GetChildren(ContainerNode node) => node.Children;
    }
}
