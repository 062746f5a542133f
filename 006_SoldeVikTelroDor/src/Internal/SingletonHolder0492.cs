using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0492
    {
        public static SegmentNode rtd(ref List<SegmentNode>.Enumerator enumerator) => enumerator.Current;
    }
}
