using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SegmentProjector
    {
        public static Polyline CreatePolyline(Segment segment, SpatialReference spatialReference) => PolylineBuilderEx.CreatePolyline(segment, spatialReference);
    }
}
