namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The settings of a raster tool.
/// </summary>
internal static class ToolAccessor
{
    public static RasterDatasetInfo Get(RasterDatasetInfo info) => info;
}
