namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder35712
{
    public static void SetSplitFeatureSource(SplitPolygonsParameters parameters, FeatureSource source) => parameters.Source2 = source;
}
