using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates an empty raster dataset in a folder with the host's geoprocessing tool (folder, name, cell size, pixel type, coordinate system, bands).
/// </summary>
internal static class GpToolArgsBuilder
{
    public static Task<IGPResult> ExecuteAsync(string folderPath, string datasetName, RasterPixelType pixelType, long bandCount, double? cellSize,
        SpatialReference spatialReference, string method = null, object resamplingTechnique = null, object extent = null, object noData = null,
        object numberOfBands = null, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None) =>
        GeoprocessingHelpers.ExecuteToolAsync("management.CreateRasterDataset",
            ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(folderPath, datasetName, cellSize, pixelType.ToString(), spatialReference, numberOfBands ?? bandCount),
            cancelToken, flags);
}
