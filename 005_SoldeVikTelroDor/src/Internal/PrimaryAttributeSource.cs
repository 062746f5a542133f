namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX feature's main attributes.
/// </summary>
internal static class PrimaryAttributeSource
{
    public static LayerInfo[] fihs(GpxFeatureBase feature) => feature.PrimaryAttributes;
}
