namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder44111
{
    public static SplitPolygonsOperation CreateOperation(SplitPolygonsParameters parameters) => new SplitPolygonsOperation(parameters);
}
