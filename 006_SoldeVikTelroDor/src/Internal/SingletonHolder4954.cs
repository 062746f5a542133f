using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4954
    {
        public static IEnumerable<PositionedItem<PolylineGeometry>> xva(FeatureBlockSource source) => source.EnumerateItems();
    }
}
