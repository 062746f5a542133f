using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a map's default and full extents.
/// </summary>
internal static class MapExtentReader
{
    public static Envelope GetDefaultExtent(Map map) => map.GetDefaultExtent();

    public static Envelope CalculateFullExtent(Map map) => map.CalculateFullExtent();
}
