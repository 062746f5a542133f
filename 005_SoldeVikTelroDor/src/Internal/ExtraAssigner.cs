namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX feature's metadata attributes.
/// </summary>
internal static class ExtraAssigner
{
    public static void fihk(GpxFeatureBase feature, LayerInfo[] attributes) => feature.SecondaryAttributes = attributes;
}
