namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX feature's link attributes.
/// </summary>
internal static class AttributeFieldSource
{
    public static LayerInfo[] fiig(GpxFeatureBase feature) => feature.TertiaryAttributes;
}
