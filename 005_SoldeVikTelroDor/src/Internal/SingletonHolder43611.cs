namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder43611
{
    public static SplitPolygonsParameters Create() => new SplitPolygonsParameters();
}
