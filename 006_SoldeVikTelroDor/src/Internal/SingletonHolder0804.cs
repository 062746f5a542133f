using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0804
    {
        public static SegmentType Invoke(Segment segment) => segment.SegmentType;
    }
}
