using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class aqo
    {
        public static LineSegment obz(MapPoint startPoint, MapPoint endPoint, SpatialReference spatialReference) => LineBuilderEx.CreateLineSegment(startPoint, endPoint, spatialReference);
    }
}
