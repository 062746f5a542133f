namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder21012
{
    public static void SetOrigin(PolygonFactory factory, Origin origin) => factory.Configure(origin);
}
