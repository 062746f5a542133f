using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The spatial reference of a layer.
/// </summary>
internal static class LayerSpatialReferenceReader
{
    public static SpatialReference drha(Layer layer) => layer.GetSpatialReference();
}
