using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class GeometrySimplifier
{
    public static Geometry Simplify(IGeometryEngine engine, Geometry geometry, bool forceSimplify) => engine.SimplifyAsFeature(geometry, forceSimplify);
}
