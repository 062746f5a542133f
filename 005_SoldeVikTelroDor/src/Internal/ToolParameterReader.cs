using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The pixel type of a raster tool's output.
/// </summary>
internal static class ToolParameterReader
{
    public static RasterPixelType Read(RasterDatasetInfo info) => info.PixelType;
}
