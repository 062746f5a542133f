namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The dataset name of a raster tool's output.
/// </summary>
internal static class ToolDatasetNameProvider
{
    public static string GetDatasetName(RasterDatasetInfo info) => System.IO.Path.GetFileName(info.Path);
}
