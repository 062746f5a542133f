using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs a geoprocessing tool with its values.
/// </summary>
internal static class aww
{
    public static Task<IGPResult> duaq(string toolName, IReadOnlyList<string> values, GPToolExecuteEventHandler callback, bool makeValues, CancellationToken? cancelToken, GPExecuteToolFlags flags)
        => ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.ExecuteToolAsync(toolName, makeValues ? ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray([.. values]) : values, null, cancelToken, callback, flags);
}
