namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder40911
{
    public static void SetBufferValue(SplitPolygonsParameters parameters, double distance) => parameters.BufferDistance = distance;
    public static void dyns(SplitPolygonsParameters parameters, double distance) => parameters.BufferDistance = distance;
}
