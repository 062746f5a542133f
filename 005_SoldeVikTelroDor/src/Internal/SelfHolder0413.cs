namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0413
{
    public static void SetInputFeatureSource(SplitPolygonsParameters parameters, FeatureSource source) => parameters.FeatureSource = source;
}
