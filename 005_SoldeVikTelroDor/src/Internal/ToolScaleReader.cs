namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The cell size of a raster tool's output.
/// </summary>
internal static class ToolScaleReader
{
    public static double? Read(RasterDatasetInfo info) => info.CellSize;
}
