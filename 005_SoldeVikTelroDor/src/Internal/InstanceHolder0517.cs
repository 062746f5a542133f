namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0517
{
    public static GeometryPayload.CoordinateReader fgbo() => new GeometryPayload.CoordinateReader();
}
