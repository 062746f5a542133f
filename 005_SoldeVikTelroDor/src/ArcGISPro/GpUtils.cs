/*
 * Extension method that tries to read a tool name from a geoprocessing result by reflecting on a
 * non-public regex field. It returns null whenever any step fails.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.GeoProcessing;

namespace SoldeVik.TelroDor.ArcGISPro
{
    public static class GpUtils
    {
        public static string GetToolName(this IGPResult result)
        {
            try
            {   // get the hidden "Tool.Name" from the result
                // Looks up the type by its simple name across the whole assembly. If nothing
                // matches, the null-conditional chain hands null to Regex.Match, which throws, and
                // the catch returns null.
                var gpModuleType = typeof(GeoprocessingModule).Assembly.GetTypes().Where((a) => a.Name == "ParseArguments");
                var info = gpModuleType.FirstOrDefault()?.GetField("_deserializeScriptArgumentsRegEx", BindingFlags.NonPublic | BindingFlags.Instance);
                var m = Regex.Match((string)info?.GetValue(result), "TOOL_NAME_PATTERN");
                return m!.Success ? m.Groups["Tool.Name"].Value : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
