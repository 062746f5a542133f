using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a layer's features may be read from its feature class directly: it filters none of them (no active definition query),
/// so the class holds the same rows as the layer; whether a layer has shapes (a feature class with a geometry type).
/// </summary>
internal static class FeatureLayerSearchExtensions
{
    public static bool HasShape(this FeatureLayer layer) => layer.ShapeType != ArcGIS.Core.CIM.esriGeometryType.esriGeometryNull;

    public static bool UsesDirectSearch(this FeatureLayer layer) => layer.GetFeatureClass() != null && string.IsNullOrEmpty(layer.DefinitionQuery);
}
