namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX feature's attribute values.
/// </summary>
internal static class ValueSource
{
    public static object[] fihy(GpxFeatureBase feature) => feature.Data;
}
