namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0098
{
    public static LineData ffyi(MapPoint2 from, MapPoint2 to) => new LineData(from, to);
}
