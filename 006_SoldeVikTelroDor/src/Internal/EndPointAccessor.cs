using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EndPointAccessor
    {
        public static MapPoint ntu(Segment segment) => segment.StartPoint;
    }
}
