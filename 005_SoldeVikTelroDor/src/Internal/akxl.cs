namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The properties shown for a layer of the map.
/// </summary>
internal static class akxl
{
    public static IRecordProperties evun(ILayer layer) => new MapLayerInfo(layer);
}
