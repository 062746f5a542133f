using System.Collections.Generic;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Cuts a raster image into tiles written as ground overlays.
/// </summary>
internal static class acuu
{
    public static IEnumerable<GroundOverlay> efpc(RasterKmlExporter exporter, PixelGrid grid, RasterKmlExporter.TileSpec spec, RasterKmlExporter.TileGrid tiles, ICancelTracker cancelTracker) => exporter.EnumerateTiles(grid, spec, tiles, cancelTracker);
}
