namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX feature's attribute values.
/// </summary>
internal static class FeatureValuesSetter
{
    public static void SetValues(GpxFeatureBase feature, object[] values) => feature.Data = values;
}
