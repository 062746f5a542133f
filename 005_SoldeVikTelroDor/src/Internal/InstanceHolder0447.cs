namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0447
{
    public static SoldeVik.Algorithms.Core.Geometry.Geometry fgba(GeometryPayload payload) => payload.Geometry;
}
