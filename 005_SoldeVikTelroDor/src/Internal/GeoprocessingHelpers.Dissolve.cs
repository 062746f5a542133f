/*
 * Wraps several geoprocessing tools as async calls that pack their arguments with
 * Geoprocessing.MakeValueArray and hand them, with a tool name from ToolNames, to
 * ExecuteToolAsync. The dissolve and delete-domain wrappers reject a null or empty name before any
 * tool runs. The geodatabase dissolve first resolves the geodatabase's local path on the
 * QueuedTask thread and prefixes it to the dataset name, then runs the same dissolve tool.
 * Cancellation tokens and flags pass through unchanged.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    using Geoprocessing = ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing;
    internal static partial class GeoprocessingHelpers
    {
        public static async Task<IGPResult> ExecuteListFieldsAsync(string inputPath, string outputPath, IEnumerable<string> items, CancellationToken? cancelToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None)
        {
            // ToArray enumerates items once here; a null items throws ArgumentNullException before
            // the tool is started.
            IReadOnlyList<string> parameters = Geoprocessing.MakeValueArray(new object[3] { inputPath, outputPath, items.ToArray() });
            IGPResult result = await ExecuteToolAsync(ToolNames.ListFieldsTool, parameters, cancelToken, executeFlags, null);
            return result;
        }

        public static async Task<IGPResult> ExecuteDeleteDomainAsync(string layerName, string fieldName, CancellationToken? cancelToken = null)
        {
            // Null and empty are rejected separately, but a whitespace-only name such as " "
            // passes both checks.
            if (layerName == null)
            {
                throw new ArgumentNullException(nameof(layerName));
            }
            if (layerName.Length == 0)
            {
                throw new ArgumentException("Cannot be null or empty.", nameof(layerName));
            }
            IReadOnlyList<string> parameters = Geoprocessing.MakeValueArray(new object[2] { layerName, fieldName });
            IGPResult result = await ExecuteToolAsync(ToolNames.DeleteDomainTool, parameters, cancelToken, GPExecuteToolFlags.None, null);
            return result;
        }

        /// <summary>
        /// Neither path is checked; both go to the tool exactly as given.
        /// </summary>
        public static async Task<IGPResult> ExecuteSetCodedValuesAsync(string sourcePath, string targetPath, CancellationToken? cancelToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None)
        {
            IReadOnlyList<string> parameters = Geoprocessing.MakeValueArray(new object[2] { sourcePath, targetPath });
            IGPResult result = await ExecuteToolAsync(ToolNames.SetCodedValuesTool, parameters, cancelToken, executeFlags, null);
            return result;
        }

        public static async Task<IGPResult> ExecuteDissolveAsync(string layerName, CancellationToken? cancelToken = null)
        {
            if (layerName == null)
            {
                throw new ArgumentNullException(nameof(layerName));
            }
            if (layerName.Length == 0)
            {
                throw new ArgumentException("Cannot be null or empty.", nameof(layerName));
            }
            // The second slot is passed as null, so only the layer name is supplied to the tool.
            IReadOnlyList<string> parameters = Geoprocessing.MakeValueArray(new object[2] { layerName, null });
            IGPResult result = await ExecuteToolAsync(ToolNames.DissolveTool, parameters, cancelToken, GPExecuteToolFlags.None, null);
            return result;
        }

        public static async Task<IGPResult> ExecuteDissolveInGeodatabaseAsync(Geodatabase geodatabase, string datasetName, CancellationToken? cancelToken = null)
        {
            // The holder carries the geodatabase into ResolvePath, which QueuedTask.Run receives
            // as a method group.
            GeodatabaseHolder geodatabaseHolder = new GeodatabaseHolder();
            geodatabaseHolder.Geodatabase = geodatabase;
            if (geodatabaseHolder.Geodatabase == null)
            {
                throw new ArgumentNullException("geodatabase");
            }
            if (datasetName == null)
            {
                throw new ArgumentNullException("sqlStatement");
            }
            if (datasetName.Length == 0)
            {
                throw new ArgumentException("Cannot be null or empty.", "sqlStatement");
            }
            // GetPath runs on the QueuedTask thread. Example on Windows: a local path of
            // C:\data\x.gdb yields "C:\data\x.gdb\", so a dataset name of Roads becomes
            // C:\data\x.gdb\Roads.
            string text = await QueuedTask.Run<string>(geodatabaseHolder.ResolvePath);
            datasetName = text + datasetName;
            IReadOnlyList<string> parameters = Geoprocessing.MakeValueArray(new object[2] { datasetName, null });
            IGPResult result = await ExecuteToolAsync(ToolNames.DissolveTool, parameters, cancelToken, GPExecuteToolFlags.None, null);
            return result;
        }
    
        // The closure of ExecuteDissolveInGeodatabaseAsync: the geodatabase's folder path, the dataset name appended to it.
        private sealed class GeodatabaseHolder
        {
            /// <summary>
            /// Set before ResolvePath runs; a null value would throw inside ResolvePath, so the
            /// caller checks it before the QueuedTask call.
            /// </summary>
            public Geodatabase Geodatabase;
            /// <summary>
            /// The trailing separator lets the caller append the dataset name by plain
            /// concatenation.
            /// </summary>
            public string ResolvePath() => Geodatabase.GetPath().LocalPath + System.IO.Path.DirectorySeparatorChar;
        }
    }
}
