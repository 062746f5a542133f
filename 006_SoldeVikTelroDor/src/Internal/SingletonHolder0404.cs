using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0404
    {
        public static Geometry wma(IGeometryEngine engine, Geometry geometry, SpatialReference spatialReference) => engine.Project(geometry, spatialReference);
    }
}
