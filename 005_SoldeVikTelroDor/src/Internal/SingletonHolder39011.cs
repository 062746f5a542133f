using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder39011
{
    public static Geometry dymg(IGeometryEngine engine, Geometry geometry, double distance) => engine.Buffer(geometry, distance);
}
