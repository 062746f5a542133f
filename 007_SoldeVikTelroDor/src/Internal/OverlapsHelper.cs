using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class OverlapsHelper
{
    public static bool Evaluate(IGeometryEngine engine, Geometry geometry1, Geometry geometry2) => engine.Touches(geometry1, geometry2);
}
