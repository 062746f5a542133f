using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes a raster to a temporary image file.
/// </summary>
internal static class acui
{
    public static string efoe(Raster raster, string path, string format) => RasterKmlExporter.CreateTemporaryRaster(raster, path, format);
}
