using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs a geoprocessing tool on a dataset path.
/// </summary>
internal static class ToolRequestBuilder
{
    public static Task<IGPResult> Build(string path, string toolName, CancellationToken? cancelToken) => GeoprocessingHelpers.ExecuteToolAsync(toolName, ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(path), cancelToken, GPExecuteToolFlags.None);
}
