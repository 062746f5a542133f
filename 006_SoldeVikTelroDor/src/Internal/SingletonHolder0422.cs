using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0422
    {
        public static List<SegmentNode> rsp() => new List<SegmentNode>();
    }
}
