using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a feature layer editable or not.
/// </summary>
internal static class FeatureLayerEditWriter
{
    public static void Write(FeatureLayer member, bool editable) => member.SetEditable(editable);
}
