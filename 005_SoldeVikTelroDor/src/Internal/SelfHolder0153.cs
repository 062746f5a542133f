using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0153
{
    public static void SetGeometryTypes(DatasetOptions options, GeometryType[] geometryTypes) => options.GeometryTypes = geometryTypes;
}
