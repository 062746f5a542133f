using System;
using ESRI.ArcGIS.ItemIndex;
using SoldeVik.TelroDor.Tools.History;

namespace SoldeVik.TelroDor.Internal;

internal static class ExecutionResultLogger
{
    public static void SaveResult(ExecutionResult result)
    {
        try
        {
            ToolsHistory.LoadFromXml().Add(result);
        }
        catch (Exception e)
        {
            Log.Error(e, "T82.788");
        }
    }
}
