using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder90
{
    public static Polyline2 ferq(Polygon polygon) => polygon.ToPolygonData2D();
}
