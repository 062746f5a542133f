using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class ContainsHelper
{
    public static bool Evaluate(IGeometryEngine engine, Geometry geometry1, Geometry geometry2) => engine.Within(geometry1, geometry2);
}
