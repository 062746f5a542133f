using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2984
    {
        public static Polygon xfw(PolylineGeometry geometry) => geometry.ToPolygon();
    }
}
