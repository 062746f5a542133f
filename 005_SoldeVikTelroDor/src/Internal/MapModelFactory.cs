using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The contents model of a map.
/// </summary>
internal static class MapModelFactory
{
    public static IMap fawm(Map map) => map.GetMapContents();
}
