namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX feature's fields.
/// </summary>
internal static class FeatureRegistry
{
    public static void fihc(GpxFeatureBase feature, AttributeDescriptor[] columns) => feature.Columns = columns;
}
