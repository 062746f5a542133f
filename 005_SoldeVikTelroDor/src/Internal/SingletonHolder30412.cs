namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder30412
{
    public static FeatureSource dyfq(SplitPolygonsParameters parameters) => parameters.Source2;
}
