using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The raster of a zonal statistics source.
/// </summary>
internal static class SharedInstanceHolder273
{
    public static Raster GetSource(ZoneRasterSource source) => source.Raster;
}
