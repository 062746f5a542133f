namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The input features of a create-features run, which the overlay's shape is taken out of.
/// </summary>
internal static class SelfHolder0923
{
    public static FeatureSource GetSecondaryLayer(CreateFeaturesParameters parameters) => parameters.FeatureSource;
}
