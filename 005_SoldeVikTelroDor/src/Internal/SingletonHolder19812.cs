using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder19812
{
    public static Polygon Transform(PolygonFactory factory, Polygon polygon) => factory.CreateGeometry(polygon);
}
