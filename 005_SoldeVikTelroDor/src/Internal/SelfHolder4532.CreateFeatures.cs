namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The overlay features of a create-features run, whose shape is taken out of the input's.
/// </summary>
internal static partial class SelfHolder4532
{
    public static FeatureSource GetLayer(CreateFeaturesParameters source) => source.Layer;
}
