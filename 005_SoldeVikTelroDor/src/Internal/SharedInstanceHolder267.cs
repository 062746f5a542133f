using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The pixel processor of a zone raster.
/// </summary>
internal static class SharedInstanceHolder267
{
    public static ZonePixelProcessor CreateProcessor(Raster raster) => new ZonePixelProcessor(raster);
}
