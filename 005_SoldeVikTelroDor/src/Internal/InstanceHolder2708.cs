using SoldeVik.TelroDor.Objects.Geometry;
namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2708
{
    public static ISpatialReference GetValue(SpatialReferenceParameter parameter) => parameter.SpatialReference;
}
