namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The format name a raster tool's output is saved in (the format set, else its raster type's).
/// </summary>
internal static class ToolTypeNameReader
{
    public static string Read(RasterDatasetInfo info) => info.Format ?? info.DatasetType.GetFormatDisplayName();
}
