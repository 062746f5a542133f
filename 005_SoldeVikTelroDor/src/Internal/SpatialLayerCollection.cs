using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The layers of a map as the part's layer collection.
/// </summary>
internal static class SpatialLayerCollection
{
    public static ILayerCollection<ISpatialLayer> Create(Map map) => map.AsLayerCollection();
}
