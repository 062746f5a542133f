namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0088
{
    public static ArcData ffyg(MapPoint2 center, double radius, ByteOrderKind orientation) => new ArcData(center, radius, orientation);
}
