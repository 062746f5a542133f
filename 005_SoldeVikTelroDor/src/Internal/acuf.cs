using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a raster dataset's raster.
/// </summary>
internal static class acuf
{
    public static Raster efny(BasicRasterDataset dataset) => ((RasterDataset)dataset).CreateFullRaster();
}
