using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder183
{
    public static Geometry eavo(Geometry geometry, Geometry other, GeometryDimensionType dimension) => GeometryEngine.Instance.Intersection(geometry, other, dimension);
}
