using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1804
{
    public static Polygon feyo(Polyline2 polygon) => polygon.ToPolygon();
}
