namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX feature's main attributes.
/// </summary>
internal static class ChildAssigner
{
    public static void fihg(GpxFeatureBase feature, LayerInfo[] attributes) => feature.PrimaryAttributes = attributes;
}
