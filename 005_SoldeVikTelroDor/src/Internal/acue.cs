using System.Collections.Generic;
using ArcGIS.Core.Data.Raster;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Exports a raster as KML ground overlays.
/// </summary>
internal static class acue
{
    public static List<KmlFeature> efnw(RasterKmlExporter exporter, Raster raster, string name, ICancelTracker cancelTracker) => exporter.ExportRaster(raster, name, cancelTracker);
}
