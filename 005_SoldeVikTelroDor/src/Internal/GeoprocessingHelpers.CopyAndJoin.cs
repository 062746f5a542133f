/*
 * Each method runs one geoprocessing tool: it rejects some missing inputs, packs its arguments
 * into a value array in a fixed order, and awaits ExecuteToolAsync with a tool name taken from
 * ToolNames. The IGPResult is returned unchanged. The methods share no state and can be called in
 * any order. All except ImportDomain pass the caller's cancellation token and flags through to the
 * tool.
 */
#nullable enable

using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal static partial class GeoprocessingHelpers
{
    /// <summary>
    /// No cancellation token is accepted here, and the flags are always None.
    /// </summary>
    public static async global::System.Threading.Tasks.Task<global::ArcGIS.Desktop.Core.Geoprocessing.IGPResult> ImportDomain(string Name2)
    {
        // IsNullOrEmpty means an empty string is rejected too, yet it still raises
        // ArgumentNullException.
        if (string.IsNullOrEmpty(Name2))
            throw new global::System.ArgumentNullException(nameof(Name2));
        // The name is the only value passed to the tool.
        var parameters = global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(Name2);
        return await global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.ExecuteToolAsync(GeoprocessingHelpers.ToolNames.ImportDomainTool, parameters, flags: global::ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags.None);
    }
    public static async global::System.Threading.Tasks.Task<global::ArcGIS.Desktop.Core.Geoprocessing.IGPResult> AddJoin(string InputPath, string OutputPath, string FieldName, string Alias2, global::ArcGIS.Core.Data.FieldType? FieldType, long Length2, bool IsNullable, bool IsRequired, global::System.Threading.CancellationToken? cancellationToken = null, global::ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags executeFlags = global::ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags.None)
    {
        // Only InputPath is checked, and the exception reports it as "InFeatures". The other
        // strings go to the tool as given.
        if (string.IsNullOrEmpty(InputPath))
            throw new global::System.ArgumentNullException("InFeatures");
        // A null FieldType puts null in the fifth slot instead of a keyword. Otherwise the keyword
        // comes from GetFieldTypeKeyword, called with 0 as its second argument. Length2,
        // IsNullable and IsRequired are always sent, even when FieldType is null.
        var parameters = global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(InputPath, OutputPath, FieldName, Alias2, FieldType == null ? null : GetFieldTypeKeyword(FieldType.Value, 0), Length2, IsNullable, IsRequired);
        // The tool run is SortRowsTool, whatever the method name suggests.
        return await global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.ExecuteToolAsync(GeoprocessingHelpers.ToolNames.SortRowsTool, parameters, cancellationToken: cancellationToken, flags: executeFlags);
    }
    public static async global::System.Threading.Tasks.Task<global::ArcGIS.Desktop.Core.Geoprocessing.IGPResult> PolygonOverlay(global::SoldeVik.TelroDor.Enums.DomainSplitPolicy? SplitPolicy, global::SoldeVik.TelroDor.Enums.DomainMergePolicy? MergePolicy, string InputPath, string OutputPath, string SplitFieldName, string MergeFieldName, global::System.Threading.CancellationToken? cancellationToken = null, global::ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags executeFlags = global::ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags.None)
    {
        // The policies are passed as their enum member names through ToString, so a member named
        // Foo sends the string "Foo". A null policy sends null in its slot. This method checks
        // none of its inputs.
        var parameters = global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(InputPath, OutputPath, SplitFieldName, MergeFieldName, SplitPolicy == null ? null : SplitPolicy.Value.ToString(), MergePolicy == null ? null : MergePolicy.Value.ToString());
        // This runs AlterFieldTool.
        return await global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.ExecuteToolAsync(GeoprocessingHelpers.ToolNames.AlterFieldTool, parameters, cancellationToken: cancellationToken, flags: executeFlags);
    }
    public static async global::System.Threading.Tasks.Task<global::ArcGIS.Desktop.Core.Geoprocessing.IGPResult> SetRange(string FirstArgument, string SecondArgument, string ThirdArgument, global::System.Collections.Generic.IEnumerable<string> Items, global::System.Threading.CancellationToken? cancellationToken = null, global::ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags executeFlags = global::ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags.None)
    {
        // ToArray turns the sequence into a single array-valued argument in the fourth slot. A
        // null Items throws here before any tool runs. An empty sequence sends an empty array.
        var parameters = global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(FirstArgument, SecondArgument, ThirdArgument, Items.ToArray());
        return await global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.ExecuteToolAsync(GeoprocessingHelpers.ToolNames.SetRangeTool, parameters, cancellationToken: cancellationToken, flags: executeFlags);
    }
    public static async global::System.Threading.Tasks.Task<global::ArcGIS.Desktop.Core.Geoprocessing.IGPResult> Copy(string SourcePath, string TargetPath, global::System.Threading.CancellationToken? cancellationToken = null, global::ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags executeFlags = global::ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags.None)
    {
        // The source is checked first, so when both paths are empty the error names "InFeatures".
        if (string.IsNullOrEmpty(SourcePath))
            throw new global::System.ArgumentNullException("InFeatures");
        if (string.IsNullOrEmpty(TargetPath))
            throw new global::System.ArgumentNullException("OutFeatures");
        var parameters = global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(SourcePath, TargetPath);
        return await global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.ExecuteToolAsync(GeoprocessingHelpers.ToolNames.Copy, parameters, cancellationToken: cancellationToken, flags: executeFlags);
    }
    /// <summary>
    /// This takes a display table object rather than a path string, and passes that object to the
    /// tool as its first value.
    /// </summary>
    public static async global::System.Threading.Tasks.Task<global::ArcGIS.Desktop.Core.Geoprocessing.IGPResult> CopyRows(global::ArcGIS.Desktop.Mapping.IDisplayTable DisplayTable, string TableName, global::System.Threading.CancellationToken? cancellationToken = null, global::ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags executeFlags = global::ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags.None)
    {
        // Only the table is checked. TableName may be null or empty.
        if (DisplayTable is null)
            throw new global::System.ArgumentNullException("InRows");
        var parameters = global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(DisplayTable, TableName);
        // This runs JoinTablesTool.
        return await global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.ExecuteToolAsync(GeoprocessingHelpers.ToolNames.JoinTablesTool, parameters, cancellationToken: cancellationToken, flags: executeFlags);
    }
}
