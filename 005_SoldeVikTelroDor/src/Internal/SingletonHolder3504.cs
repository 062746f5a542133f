namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3504
{
    public static long fflq(GeometryRecord<Polyline2> record) => record.Id;
}
