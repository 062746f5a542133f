namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The workspace (folder or geodatabase) of a raster tool's output.
/// </summary>
internal static class ToolFormatProvider
{
    public static string GetFormat(RasterDatasetInfo info) => System.IO.Path.GetDirectoryName(info.Path);
}
