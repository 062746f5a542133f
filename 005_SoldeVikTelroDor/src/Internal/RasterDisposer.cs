using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Releases a raster.
/// </summary>
internal static class RasterDisposer
{
    public static void Dispose(Raster raster) => raster?.Dispose();
}
