namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX feature's service field values.
/// </summary>
internal static class ValueListSource
{
    public static object[] fiia(GpxFeatureBase feature) => feature.Metadata;
}
