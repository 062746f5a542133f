using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0085
{
    public static Polygon Invoke(GeometryAccumulator2 accumulator) => accumulator.GetResultPolygon();
}
