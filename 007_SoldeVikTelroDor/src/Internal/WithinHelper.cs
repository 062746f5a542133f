using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class WithinHelper
{
    public static bool Evaluate(IGeometryEngine engine, Geometry geometry1, Geometry geometry2) => engine.Contains(geometry1, geometry2);
}
