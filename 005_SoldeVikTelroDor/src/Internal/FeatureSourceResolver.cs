namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The layer a table source stands for.
/// </summary>
internal static class FeatureSourceResolver
{
    public static ILayer GetLayer(IRowSource2 source) => source.Layer;
}
