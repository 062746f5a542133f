using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal
{
    using Geoprocessing = ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing;
    internal static partial class GeoprocessingHelpers
    {
        /// <summary>
        /// Sets the field of every row of the table to the value (an expression of the host's field calculator) through the host's calculate field tool.
        /// </summary>
        public static Task<IGPResult> CalculateFieldAsync(Table table, string fieldName, object expression, string codeBlock, bool isPython,
            CancellationToken? cancellationToken, GPExecuteToolFlags flags)
        {
            var parameters = Geoprocessing.MakeValueArray(table, fieldName, expression, null, codeBlock);
            return Geoprocessing.ExecuteToolAsync(ToolNames.CalculateFieldTool, parameters, null, cancellationToken, null, flags);
        }
    }
}
