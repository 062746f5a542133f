using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder27511
{
    public static bool Invoke(IGeometryEngine engine, Geometry geometry, bool forceIsSimple) => engine.IsSimpleAsFeature(geometry, forceIsSimple);
}
