using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Gives the host's polygon the spatial reference.
/// </summary>
internal static class SingletonHolder1814
{
    public static Polygon CreatePolygon(Polygon polygon, SpatialReference spatialReference) => PolygonBuilderEx.CreatePolygon(polygon, spatialReference);
    public static Polygon feyq(Polygon polygon, SpatialReference spatialReference) => PolygonBuilderEx.CreatePolygon(polygon, spatialReference);
}
