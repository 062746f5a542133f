namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder40411
{
    public static SplitPolygonsMethod dyni(SplitPolygonsParameters parameters) => parameters.SplitMethod;
}
