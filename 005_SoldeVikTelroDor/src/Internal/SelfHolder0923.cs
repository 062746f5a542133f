namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The overlay features of a create-features run.
/// </summary>
internal static class SelfHolder0923
{
    public static FeatureSource GetSecondaryLayer(CreateFeaturesParameters parameters) => parameters.Layer;
}
