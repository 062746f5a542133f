namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The layer a feature source stands for.
/// </summary>
internal static class EntryModelProvider
{
    public static ILayer GetLayer(IFeatureSource source) => source.Layer;
}
