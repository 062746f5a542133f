namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX feature's link attributes.
/// </summary>
internal static class AttributeSourceFallback
{
    public static LayerInfo[] fiim(GpxFeatureBase feature) => feature.TertiaryAttributes;
}
