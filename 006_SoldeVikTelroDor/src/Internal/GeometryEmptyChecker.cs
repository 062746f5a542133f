using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryEmptyChecker
    {
        public static bool IsEmpty(IGeometryEngine engine, Geometry geometry, bool forceIsSimple) => engine.IsSimpleAsFeature(geometry, forceIsSimple);
    }
}
