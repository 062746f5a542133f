using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs a geoprocessing tool with its values.
/// </summary>
internal static class InstanceHolder40811
{
    public static Task<IGPResult> dubq(string toolPath, IReadOnlyList<string> values, IEnumerable<KeyValuePair<string, string>> environments, CancellationToken? cancelToken, GPExecuteToolFlags flags, GPToolDialogFlags dialogFlags, GPToolExecuteEventHandler callback)
        => ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.ExecuteToolAsync(toolPath, values, environments, cancelToken, callback, flags);
}
