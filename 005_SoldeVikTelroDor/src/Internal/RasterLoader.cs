using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The whole raster of a raster dataset.
/// </summary>
internal static class RasterLoader
{
    public static Raster Load(RasterDataset dataset) => dataset.CreateFullRaster();
}
