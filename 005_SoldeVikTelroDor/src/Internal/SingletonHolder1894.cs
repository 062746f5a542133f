namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1894
{
    public static ScaledGeometryRecord<MapPoint2> fezg(MapPoint2 location, double weight, long id) => new ScaledGeometryRecord<MapPoint2>(location, id, weight);
}
