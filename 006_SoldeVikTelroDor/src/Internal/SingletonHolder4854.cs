using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4854
    {
        public static void xug(FeatureBlockSource source, List<PositionedItem<Point>> points) => source.SetItems(points);
    }
}
