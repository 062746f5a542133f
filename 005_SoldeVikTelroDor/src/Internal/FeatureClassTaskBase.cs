/*
 * Runs a two-phase edit task against the feature source of a selection source. ExecuteAsync checks
 * the source and CanExecute, counts the features to size the cancel tracker, then calls
 * PrepareAsync and FinalizeAsync in that order on the QueuedTask thread. Afterwards it calls
 * CreateLayerAsync on the source and saves edits only when this run created the project's first
 * pending edits. Subclasses supply both phases and can build quiet edit operations with
 * CreateEditOperation.
 */
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class FeatureClassTaskBase<T> where T : SelectionSourceBase
    {
        #region Fields

        protected readonly T source;
        #endregion

        #region Constructor

        protected FeatureClassTaskBase( T parameters)
        {
            source = parameters;
        }
        #endregion

        #region Privates

        /// <summary>
        /// Throws on a null or empty title; the returned operation shows no progressor and no modal
        /// message after a failure.
        /// </summary>
        protected EditOperation CreateEditOperation(string title)
        {
            if (string.IsNullOrEmpty(title))
                throw new System.ArgumentException("title may not be empty.", "title");
            var operation = new EditOperation();
            operation.Name = title;
            operation.ShowModalMessageAfterFailure = false;
            operation.EditOperationType = EditOperationType.Short;
            operation.ProgressMessage = null;
            operation.CancelMessage = null;
            operation.ShowProgressor = false;
            return operation;
        }
        #endregion

        #region Properties

        protected FeatureClass TargetFeatureClass => source.FeatureSource.GetFeatureClass();
        #endregion

        #region Public Methods

        protected abstract Task FinalizeAsync(ICancelTracker cancelTracker);

        protected abstract Task PrepareAsync(ICancelTracker cancelTracker);

        public async Task ExecuteAsync(ICancelTracker cancelTracker)
        {
            var tool = source.FeatureSource;
            if (tool == null)
                throw new GPException("Feature Layer is not set.");
            // The default always passes; subclasses override this to refuse a run, which surfaces
            // as a cancellation GPException.
            if (!CanExecute(cancelTracker))
                throw new GPException("Operation cancelled.");
            // Snapshot taken before editing so that edits the user already had pending are never
            // saved by this task.
            bool hadEdits = Project.Current.HasEdits;
            var gpResult = await GeoprocessingHelpers.GetCount(tool, null, GPExecuteToolFlags.None);
            if (!gpResult.IsFailed)
            {
                // If the count tool fails or its result is not an integer, the tracker is left
                // uninitialized and the run continues.
                if (int.TryParse(gpResult.ReturnValue, out var count))
                    cancelTracker.InitCancelTracker(0L, count, 1L);
            }
            await QueuedTask.Run(async () =>
            {
                await PrepareAsync(cancelTracker);
                await FinalizeAsync(cancelTracker);
            });
            await tool.CreateLayerAsync();
            if (!hadEdits && Project.Current.HasEdits)
                await Project.Current.SaveEditsAsync();
        }

        protected virtual bool CanExecute(ICancelTracker cancelTracker)
        {
            return true;
        }
        #endregion
    }
}
