namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1794
{
    public static GeometryRecord<Polyline2> feym(GeometryQueryOperation operation) => operation.DeserializeResult();
}
