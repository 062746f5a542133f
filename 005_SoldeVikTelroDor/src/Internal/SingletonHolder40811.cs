namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder40811
{
    public static double dynq(SplitPolygonsParameters parameters) => parameters.BufferDistance;
}
