using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder28411
{
    public static SpatialReference Invoke(Geometry geometry) => geometry.SpatialReference;
    public static SpatialReference dtsc(Geometry geometry) => geometry.SpatialReference;
}
