using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SegmentEndPointReader
    {
        public static MapPoint ntw(Segment segment) => segment.EndPoint;
    }
}
