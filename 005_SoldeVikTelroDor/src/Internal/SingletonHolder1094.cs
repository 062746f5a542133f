namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1094
{
    public static ArcData fetc(MapPoint2 start, MapPoint2 end, MapPoint2 center, ByteOrderKind orientation, double radius) => new ArcData(start, end, center, orientation, radius);
}
