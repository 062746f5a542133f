namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX feature's link attributes.
/// </summary>
internal static class FieldWriter
{
    public static void fihm(GpxFeatureBase feature, LayerInfo[] attributes) => feature.TertiaryAttributes = attributes;
}
