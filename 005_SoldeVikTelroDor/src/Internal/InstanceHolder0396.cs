using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a feature layer's labels are shown.
/// </summary>
internal static class InstanceHolder0396
{
    public static bool ewxx(FeatureLayer layer) => layer.IsLabelVisible;
}
