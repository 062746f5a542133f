using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geometry type of a feature layer's features.
/// </summary>
internal static class FeatureGeometryInspector
{
    public static esriGeometryType dqyy(FeatureLayer layer) => layer.ShapeType;
}
