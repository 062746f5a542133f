namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX feature's metadata attributes.
/// </summary>
internal static class FieldSource
{
    public static LayerInfo[] fiii(GpxFeatureBase feature) => feature.SecondaryAttributes;
}
