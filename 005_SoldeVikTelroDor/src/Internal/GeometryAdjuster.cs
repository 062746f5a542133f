using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class GeometryAdjuster
{
    public static Geometry Adjust(IGeometryEngine engine, Geometry geometry, double maxDeviation) => engine.DensifyByDeviation(geometry, maxDeviation);
}
