using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Shows or hides a feature layer's labels.
/// </summary>
internal static class aczx
{
    public static void efzi(FeatureLayer layer, bool visible) => layer.SetLabelVisibility(visible);
}
