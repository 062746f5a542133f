namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0753
{
    public static bool HasM(FeatureSource source) => source.HasMeasures();
}
