using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolygonToPolyline
    {
        public static Geometry Convert(IGeometryEngine engine, Geometry polygon) => engine.Boundary(polygon);
    }
}
