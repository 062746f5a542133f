namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX feature's fields.
/// </summary>
internal static class BasicFieldSource
{
    public static AttributeDescriptor[] fiie(GpxFeatureBase feature) => feature.Columns;

    public static string[] GetFieldNames(GpxFeatureBase feature) => GpxFeatureHelpers.GetServiceFieldNames(feature.FeatureType);
}
