using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1814
{
    public static Polygon feyq(Polygon polygon, SpatialReference spatialReference) => PolygonBuilderEx.CreatePolygon(polygon, spatialReference);
}
