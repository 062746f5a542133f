using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class GeometryCheck
{
    public static bool RequiresAdjustment(Polygon polygon) => polygon.HasCurves;
}
