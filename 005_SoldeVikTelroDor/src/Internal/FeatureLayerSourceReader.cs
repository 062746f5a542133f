using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The feature class of a feature layer.
/// </summary>
internal static class FeatureLayerSourceReader
{
    public static FeatureClass drhi(FeatureLayer layer) => layer.GetFeatureClass();
}
