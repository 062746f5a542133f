using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0482
    {
        public static List<SegmentNode>.Enumerator rtb(List<SegmentNode> nodes) => nodes.GetEnumerator();
    }
}
