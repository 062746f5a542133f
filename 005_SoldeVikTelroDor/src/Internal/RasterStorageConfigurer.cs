using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets how a raster dataset is stored: its pyramid levels (0: none).
/// </summary>
internal static class RasterStorageConfigurer
{
    public static void Configure(RasterStorageDef storageDef, int pyramidLevel) => storageDef.SetPyramidLevel(pyramidLevel);
}
