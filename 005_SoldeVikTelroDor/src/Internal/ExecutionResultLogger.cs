using System;
using ESRI.ArcGIS.ItemIndex;
using SoldeVik.TelroDor.Tools.History;

namespace SoldeVik.TelroDor.Internal;

internal static class ExecutionResultLogger
{
    /// <summary>Raised when a tool's run is added to the history (the tools navigator's recent tools follow it).</summary>
    public static event EventHandler Logged;

    public static void SaveResult(ExecutionResult result)
    {
        try
        {
            ToolsHistory.LoadFromXml().Add(result);
            Logged?.Invoke(null, EventArgs.Empty);
        }
        catch (Exception e)
        {
            Log.Error(e, "T82.788");
        }
    }
}
