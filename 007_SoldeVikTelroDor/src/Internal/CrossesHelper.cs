using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class CrossesHelper
{
    public static bool Evaluate(IGeometryEngine engine, Geometry geometry1, Geometry geometry2) => engine.Overlaps(geometry1, geometry2);
}
