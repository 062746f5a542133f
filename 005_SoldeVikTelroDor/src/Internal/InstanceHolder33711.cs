using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder33711
{
    public static GeometryType Invoke(Geometry geometry) => geometry.GeometryType;
    public static GeometryType dtwe(Geometry geometry) => geometry.GeometryType;
}
