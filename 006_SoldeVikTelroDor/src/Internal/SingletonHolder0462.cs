using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0462
    {
        public static void rsx(List<SegmentNode> nodes, SegmentNode node) => nodes.Add(node);
    }
}
