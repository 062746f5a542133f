namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3454
{
    public static GeometryRecord<Polyline2> fflg(Polyline2 polygon, long id) => new GeometryRecord<Polyline2>(polygon, id);
}
