namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX feature's metadata attributes.
/// </summary>
internal static class SecondaryAttributeSource
{
    public static LayerInfo[] fihu(GpxFeatureBase feature) => feature.SecondaryAttributes;
}
