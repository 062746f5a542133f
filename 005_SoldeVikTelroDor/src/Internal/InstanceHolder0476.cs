using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Removes the label class of the given name from a feature layer.
/// </summary>
internal static class InstanceHolder0476
{
    public static void ewyn(FeatureLayer layer, string name) => layer.RemoveLabelClass(name);
}
