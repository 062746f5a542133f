using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1994
    {
        public static PolylineGeometry wyg(Polygon polygon) => polygon.ToPolygonData();
    }
}
