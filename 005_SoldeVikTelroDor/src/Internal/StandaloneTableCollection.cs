using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The standalone tables of a map as the part's table collection.
/// </summary>
internal static class StandaloneTableCollection
{
    public static ILayerCollection<IRasterLayer> Create(Map map) => map.AsTableCollection();
}
