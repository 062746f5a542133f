using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class IntersectsHelper
{
    public static bool Evaluate(IGeometryEngine engine, Geometry geometry1, Geometry geometry2) => engine.Intersects(geometry1, geometry2);
}
