namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the values of a GPX point's service fields (route, track, segment).
/// </summary>
internal static class FeatureSortValuesSetter
{
    public static void SetSortValues(GpxFeatureBase feature, object[] values) => feature.Metadata = values;
}
