/*
 * Prepares an output table for an import. It checks the options, deletes an existing output when
 * overwriting is allowed, creates the table in the output workspace, opens it and refreshes the
 * item for its path. InitializeAsync runs these steps in a fixed order, sending most of them to
 * QueuedTask. Derived classes hook in through the virtual EnsureReadyAsync and FinishAsync, which
 * run after the table has been opened. DatasetName and Table are set during initialization and are
 * read by later steps such as ProcessItemsAsync.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Utilities;


#nullable enable

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Generic over the import options type, so subclasses can read their own option members
    /// through dataSource.
    /// </summary>
    internal class TableSourceBase<T> where T : ImportOptions
    {
        protected readonly T dataSource;
        /// <summary>
        /// Field removed from dBASE outputs by ProcessItemsAsync unless the caller's field list
        /// also defines it.
        /// </summary>
        private const string DefaultFieldName = "Field1";

        public TableSourceBase(T source)
        {
            this.dataSource = source;
        }

        protected Table? Table { get; set; }

        protected string? DatasetName { get; set; }

        public virtual async Task InitializeAsync(ICancelTracker cancelTracker)
        {
            this.ValidateSource();

            // This throws when the output exists and overwriting is off, so a true result means
            // the old dataset is about to be deleted.
            bool exists = await QueuedTask.Run(() => this.IsSameDatasetAsync(cancelTracker));
            if (exists)
            {
                await this.ValidateDatasetAsync(cancelTracker);
            }

            // DatasetName holds the path returned by table creation, not the bare OutputName, and
            // every later step uses it.
            this.DatasetName = await QueuedTask.Run(() => this.ResolveNameAsync(cancelTracker));
            cancelTracker?.ThrowIfCancellationRequested();

            // Captured before the table is opened and the hooks run, so the final save happens
            // only when this run created the pending edits.
            bool hadEdits = Project.Current.HasEdits;
            this.Table = await DatasetUtilities.OpenDatasetAsync<Table>(this.DatasetName);
            // A table that fails to open is only traced, so overrides of the later hooks must
            // allow Table to be null.
            if (this.Table is null)
            {
                Trace.TraceWarning("Unable to open " + this.DatasetName + ".");
            }

            await QueuedTask.Run(() => this.EnsureReadyAsync(cancelTracker));
            cancelTracker?.ThrowIfCancellationRequested();
            await QueuedTask.Run(() => this.FinishAsync(cancelTracker));
            await this.ValidatePathAsync(this.DatasetName!);

            if (!hadEdits && Project.Current.HasEdits)
            {
                await Project.Current.SaveEditsAsync();
            }
        }

        protected virtual void ValidateSource()
        {
            // Checked in order, so the first missing value decides which exception is thrown.
            DataSource? source = this.dataSource.InputLayer;
            if (source == null)
                throw new Exception("No data source specified.");

            if (string.IsNullOrEmpty(this.dataSource.OutputName))
                throw new Exception("No output name specified.");

            if (string.IsNullOrEmpty(this.dataSource.OutputWorkspace))
                throw new Exception("No output workspace specified.");
        }

        protected virtual Task<bool> IsSameDatasetAsync(ICancelTracker cancelTracker)
        {
            string workspace = this.dataSource.OutputWorkspace;
            string name = this.dataSource.OutputName;
            bool exists = DatasetUtilities.DatasetExists(workspace, name);
            if (exists)
            {
                // The overwrite setting is read from the shared settings instance each time this
                // runs.
                if (!XtSingleton<BehaviorSettings>.Instance.OverwriteExistingOutputDataset)
                {
                    string path = Path.Combine(workspace, name);
                    string error = string.Format(Resources.MsgOutputExistsNoOverwrite, path);
                    throw new InvalidOperationException(error);
                }
            }
            return Task.FromResult(exists);
        }

        protected virtual async Task ValidateDatasetAsync(ICancelTracker cancelTracker)
        {
            if (cancelTracker is not null)
            {
                cancelTracker.Message = Resources.MsgDeletingOutput;
                cancelTracker.ThrowIfCancellationRequested();
            }

            // A token is passed to the delete tool only when the tracker also implements
            // ICancellationSource; otherwise it gets null.
            var source = cancelTracker as ICancellationSource;
            CancellationToken? token = source is null ? (CancellationToken?)null : source.Token;

            string workspace = this.dataSource.OutputWorkspace;
            string name = this.dataSource.OutputName;
            string outputPath = Path.Combine(workspace, name);

            IGPResult result = await GeoprocessingHelpers.DeleteAsync(outputPath, token);
            GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
            // A successful delete ends here, and the steps below run only after a failed one.
            if (!result.IsFailed)
                return;

            // Only a failure that carries a warning with error code 110 goes on to the retry.
            if (!result.Messages.Any(m => m.Type == GPMessageType.Warning && m.ErrorCode == 110))
                return;

            // Workspaces that open as a geodatabase get no retry, so the .dbf retry applies only
            // to an existing plain folder.
            if (await QueuedTask.Run(() => { using var geodatabase = DatasetUtilities.OpenGeodatabase(workspace); return geodatabase != null; }))
                return;

            if (!Directory.Exists(workspace))
                return;

            // A name with no extension gets ".dbf" appended, so "out" becomes "out.dbf", while a
            // name already ending in ".dbf" is kept as it is.
            string extension = Path.GetExtension(name);
            if (string.IsNullOrEmpty(extension))
            {
                outputPath = outputPath + ".dbf";
            }
            else if (!string.Equals(extension, ".dbf"))
            {
                string separator = outputPath[outputPath.Length - 1] == '.' ? string.Empty : ".";
                outputPath = string.Concat(outputPath, separator, ".dbf");
            }

            result = await GeoprocessingHelpers.DeleteAsync(outputPath, token);
            GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
        }

        protected virtual async Task<string> ResolveNameAsync(ICancelTracker cancelTracker)
        {
            if (cancelTracker is not null)
            {
                cancelTracker.ThrowIfCancellationRequested();
                cancelTracker.Message = Resources.MsgCreatingOutput;
            }

            string workspace = this.dataSource.OutputWorkspace;
            string name = this.dataSource.OutputName;
            var result = await DatasetCreator.CreateTableAsync(workspace, name, null, null, null, cancelTracker);
            return result.OutputPath;
        }

        protected virtual Task EnsureReadyAsync(ICancelTracker cancelTracker)
        {
            // no operation needed by default
            return Task.CompletedTask;
        }

        /// <summary>
        /// Needs DatasetName set by InitializeAsync. It acts only on paths ending in ".dbf", using
        /// a case-sensitive match. For example, items "ID" and "Name" cause Field1 to be deleted,
        /// while an item named "FIELD1" keeps it.
        /// </summary>
        protected async Task ProcessItemsAsync(GeoprocessingHelpers.FieldDefinition[] items, CancellationToken? token)
        {
            string? name = this.DatasetName;
            if (!string.Equals(Path.GetExtension(name), ".dbf"))
                return;

            if (items.Any(i => string.Compare(i.Name, DefaultFieldName, StringComparison.InvariantCultureIgnoreCase) == 0))
                return;

            await GeoprocessingHelpers.DeleteField(name, DefaultFieldName, null, null, token, GPExecuteToolFlags.None);
        }

        protected virtual Task FinishAsync(ICancelTracker cancelTracker)
        {
            // no operation needed by default
            return Task.CompletedTask;
        }

        /// <summary>
        /// The default passes the output path to DatasetUtilities.RefreshItemAsync, and overrides
        /// may replace this last step.
        /// </summary>
        protected virtual Task ValidatePathAsync(string path)
        {
            return DatasetUtilities.RefreshItemAsync(path);
        }
    }
}
