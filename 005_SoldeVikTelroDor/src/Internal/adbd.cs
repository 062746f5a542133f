using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds a label class of the given name to a feature layer.
/// </summary>
internal static class adbd
{
    public static void egbu(FeatureLayer layer, string name) => layer.AddLabelClass(name);
}
