namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4793
{
    public static GeometryQuery Invoke() => new GeometryQuery();
}
