using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a feature layer is editable.
/// </summary>
internal static class FeatureLayerEditReader
{
    public static bool Read(FeatureLayer member) => member.IsEditable;
}
