using System.Collections.Generic;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Opens a geoprocessing tool's dialog with its values.
/// </summary>
internal static class InstanceHolder40711
{
    public static void dubo(string toolPath, IReadOnlyList<string> values, IEnumerable<KeyValuePair<string, string>> environments, bool newWindow, GPToolExecuteEventHandler callback)
        => ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.OpenToolDialog(toolPath, values, environments, newWindow, callback);
}
