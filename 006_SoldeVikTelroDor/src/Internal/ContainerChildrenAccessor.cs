using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ContainerChildrenAccessor
    {
        public static IReadOnlyList<KmlFeature> GetChildren(ContainerNode container) => container.Children;
    }
}
