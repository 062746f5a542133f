using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class TouchesHelper
{
    public static bool Evaluate(IGeometryEngine engine, Geometry geometry1, Geometry geometry2) => engine.Crosses(geometry1, geometry2);
}
