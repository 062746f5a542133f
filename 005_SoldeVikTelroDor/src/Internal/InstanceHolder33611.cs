using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder33611
{
    public static Geometry dtwc(IGeometryEngine engine, Geometry geometry, Geometry other) => engine.Difference(geometry, other);
}
