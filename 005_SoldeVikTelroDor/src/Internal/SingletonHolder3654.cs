namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3654
{
    public static GeometryRecord<MapPoint2> ffmu(MapPoint2 point, long id) => new GeometryRecord<MapPoint2>(point, id);
}
