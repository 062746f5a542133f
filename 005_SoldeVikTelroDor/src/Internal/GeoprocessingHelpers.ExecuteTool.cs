/*
 * Wraps the host's geoprocessing tools behind async helpers that build each tool's parameter array
 * and pass it to ExecuteToolAsync. ExecuteToolAsync picks how to run the tool based on which
 * thread the caller resumes on. It then logs a failure or the tool's messages, and returns the
 * result unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    using Geoprocessing = ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing;
    /// <summary>
    /// Static public methods to simplify use of geoprocessing and to avoid deadlocks.
    /// </summary>
    internal static partial class GeoprocessingHelpers
    {
        public static async Task<IGPResult> ExecuteToolAsync(string aoProcessName, IReadOnlyList<string> aoParams, CancellationToken? aoCancelToken = null, GPExecuteToolFlags aoFlag = GPExecuteToolFlags.Default, GPToolExecuteEventHandler aoProgress = null)
        {
            // Learns which thread QueuedTask.Run uses by returning that thread's managed id from
            // inside it, so the check below can compare the caller's current thread against it.
            int iMctThreadId = await QueuedTask.Run(() => Thread.CurrentThread.ManagedThreadId);
            IGPResult oResult;
            // On the same thread as the queued task, the tool is run by blocking on its result
            // rather than awaiting. Only this branch passes aoProgress; the awaited branch passes
            // null for the progress handler.
            if (Thread.CurrentThread.ManagedThreadId == iMctThreadId)
                oResult = Geoprocessing.ExecuteToolAsync(aoProcessName, aoParams, null, aoCancelToken, aoProgress, aoFlag).GetAwaiter().GetResult();
            else
                oResult = await Geoprocessing.ExecuteToolAsync(aoProcessName, aoParams, null, aoCancelToken, null, aoFlag);
            // A null result skips all logging and is returned as null.
            if (oResult != null)
            {
                // A failed run logs a single error naming the tool; otherwise each returned
                // message gets its own info entry.
                if (oResult.IsFailed)
                    SoldeVik.TelroDor.Logging.Logger.Error("Error in {0} geoprocessing function", aoProcessName);
                else
                    foreach (var oMsg in oResult.Messages)
                        SoldeVik.TelroDor.Logging.Logger.Info("{0} returned", aoProcessName, oMsg.Type, oMsg.Text);
            }
            return oResult;
        }

        // Adds a spatial index to the feature class at the path (the host's tool).
        public static Task<IGPResult> AddSpatialIndexAsync(string path, CancellationToken? aoCancelToken = null, GPExecuteToolFlags aoFlag = GPExecuteToolFlags.None) =>
            ExecuteToolAsync("management.AddSpatialIndex", Geoprocessing.MakeValueArray(path), aoCancelToken, aoFlag, null);

        public static async Task<IGPResult> CountRecords(DataSource aoDataset, CancellationToken? aoCancelToken = null, GPExecuteToolFlags aoFlag = GPExecuteToolFlags.Default)
        {
            // A null dataset is rejected before any parameter building or tool call.
            if (aoDataset == null)
                throw new ArgumentNullException(nameof(aoDataset));
            // The dataset's MapMember is passed when it is set; only when it is null does the full
            // path string go to the tool instead.
            var oParams = Geoprocessing.MakeValueArray((object)aoDataset.MapMember ?? aoDataset.GetFullPath());
            return await ExecuteToolAsync(ToolNames.GetCount, oParams, aoCancelToken, aoFlag, null);
        }

        public static async Task<IGPResult> RenameDataset(string aoInput, string aoNewName, CancellationToken? aoCancelToken = null, GPExecuteToolFlags aoFlag = GPExecuteToolFlags.Default)
        {
            // Both strings go to the tool in this order: input first, then the new name.
            var oParams = Geoprocessing.MakeValueArray(aoInput, aoNewName);
            return await ExecuteToolAsync(ToolNames.RenameDataset, oParams, aoCancelToken, aoFlag, null);
        }

        public static async Task<IGPResult> ConvertDomain(Layer aoLayer, string aoName, CancellationToken? aoCancelToken = null, GPExecuteToolFlags aoFlag = GPExecuteToolFlags.Default)
        {
            if (aoLayer is null)
                throw new ArgumentNullException(nameof(aoLayer));
            var oParams = Geoprocessing.MakeValueArray(aoLayer, aoName);
            return await ExecuteToolAsync(ToolNames.ConvertDomainTool, oParams, aoCancelToken, aoFlag, null);
        }

        /// <summary>
        /// The four strings reach the tool in the order given, unchecked.
        /// </summary>
        public static async Task<IGPResult> DeleteField(string aoParam1, string aoParam2, string aoParam3, string aoParam4, CancellationToken? aoCancelToken = null, GPExecuteToolFlags aoFlag = GPExecuteToolFlags.Default)
        {
            var oParams = Geoprocessing.MakeValueArray(aoParam1, aoParam2, aoParam3, aoParam4);
            return await ExecuteToolAsync(ToolNames.DeleteFieldTool, oParams, aoCancelToken, aoFlag, null);
        }

        public static async Task<IGPResult> ExportTable(string[] aoValues, string aoInput, CancellationToken? aoCancelToken = null, GPExecuteToolFlags aoFlag = GPExecuteToolFlags.Default)
        {
            // The values are joined with no separator, and each null element becomes an empty
            // string; a null array throws from Select.
            string sValues = string.Join("", aoValues.Select(s => s + ""));
            // The joined values go third, after the input and an empty second argument.
            var oParams = Geoprocessing.MakeValueArray(aoInput, "", sValues);
            return await ExecuteToolAsync(ToolNames.ExportTableTool, oParams, aoCancelToken, aoFlag, null);
        }
    }
}
