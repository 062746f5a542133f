namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0527
{
    public static GeometryKind fgbq(SoldeVik.Algorithms.Core.Geometry.Geometry geometry) => geometry.GeometryType;
}
