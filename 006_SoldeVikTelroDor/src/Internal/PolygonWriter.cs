using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolygonWriter
    {
        public static Polygon Create(Polygon polygon, SpatialReference spatialReference) => PolygonBuilderEx.CreatePolygon(polygon, spatialReference);

    }
}
