using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Saves a layer (a group layer with its layers) to a layer file through the host's Save To Layer File tool.
/// </summary>
internal static class LayerFileExtensions
{
    private const string SaveToLayerFileTool = "management.SaveToLayerFile";

    internal static Task<IGPResult> SaveAsLayerFileAsync(this Layer layer, string path, CancellationToken? cancellationToken, GPExecuteToolFlags flags) =>
        GeoprocessingHelpers.ExecuteToolAsync(SaveToLayerFileTool, ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(layer, path), cancellationToken, flags);
}
