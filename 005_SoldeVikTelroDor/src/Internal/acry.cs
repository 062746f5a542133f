using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The extent of a raster layer.
/// </summary>
internal static class acry
{
    public static Envelope efjk(BasicRasterLayer layer, bool selectionOnly) => layer.QueryExtent(selectionOnly);
}
