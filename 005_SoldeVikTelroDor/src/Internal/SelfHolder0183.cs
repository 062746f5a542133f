using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0183
{
    public static void SetGeometryType(OutputFeatureClassParameter parameter, GeometryType geometryType) => parameter.SetGeometryType(geometryType);
}
