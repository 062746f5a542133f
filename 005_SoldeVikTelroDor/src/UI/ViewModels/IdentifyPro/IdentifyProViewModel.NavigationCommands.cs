/*
 * Builds the identify panel's map commands: flash, zoom, pan, select, unselect and copy
 * attributes. Each command is created on first access and cached in its backing field through ??=.
 * Most commands first read the shared _preventChangingContext flag and do nothing while it is set,
 * then await a helper of this partial class and clear the flag afterwards, so only one map action
 * proceeds at a time. The Fast, unselect and copy variants wrap the helper in try/catch/finally,
 * so errors are logged and the flag is cleared even on failure, and they record usage statistics.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.Tools.Statistics;
using ArcGIS.Desktop.Layouts;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed partial class IdentifyProViewModel : BaseViewModel<IdentifyProTool> , IAvailabilityChecker, IDisposable
    {
        /// <summary>
        /// Unlike the other commands, this one guards on the result of TryResetChangingContext
        /// rather than reading the flag, and a null item is ignored.
        /// </summary>
        public ICommand FlashFastCommand =>_flashFastCommand ??= CommandBase.CreateCommand2<IdentifyObjectViewModel>(p =>
        {
            // Limit only one action
            if (!TryResetChangingContext()) return;
            if (p == null) return;
            
            try {
                SingletonHolder2255.RecordStart(ComponentName, StatisticsPropertyType.FlashFast);
                Flash(p);
            } catch (Exception ex) {
            _logger.Error(ex);
            } finally {
                // Both early returns happen before the try, so an end record is written only when
                // a start record was made, including when Flash throws.
                SingletonHolder2265.RecordEnd(ComponentName, false, Array.Empty<StatisticsPropertyType>());
                TryResetChangingContext();
            }
        }, null);
         /// <summary>
         /// Reads the flag without clearing it, resolves p to feature records through
         /// GetFeatureRecords and hands them to the model to flash.
         /// </summary>
         internal void Flash(object p)
        {
            // Limit only one action
            if (_preventChangingContext) return;

            // Run
            var did = GetFeatureRecords(p);
            Model.Flash(did);
        }


        public ICommand ZoomToCommand => _zoomToCommand ??= CommandBase.CreateAsyncCommand<object>(async p =>
        {
            // Limit only one action
            if (_preventChangingContext) return;

            // Run
            await ZoomToAsync(p);
            // Clearing the flag after the awaited zoom lets the next command pass its guard.
            _preventChangingContext =  false;
        }, null, null, false);

        public ICommand ZoomToFastCommand => _zoomToFastCommand ??= CommandBase.CreateAsyncCommand<IdentifyObjectViewModel>(async p =>
        {
            // The tracker is created before the guard, so usage is counted even when the command
            // returns early; using disposes it when the lambda exits.
            using var tracker = new UsageTracker(ComponentName);
            tracker.TrackFeatureUsage([StatisticsPropertyType.ZoomFast]);

            // Limit only one action
            if (_preventChangingContext) return;
            // A null item or any other type is ignored.
            if (p is not IdentifyObjectViewModel idObj) return;

            try {
                await ZoomToAsync(p);
            } catch (Exception ex) {
                _logger.Error(ex);
            } finally {
                // The flag is cleared even when the zoom throws, so one failed zoom does not leave
                // later commands doing nothing.
                _preventChangingContext =  false;
            }
        }, null, null, false);

        /// <summary>
        /// Takes no parameter and zooms to the model's Extent instead of a single item.
        /// </summary>
        public ICommand ZoomToFullExtentCommand => _zoomToFullExtentCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
        {
            // Limit only one action
            if (_preventChangingContext) return;

            // Run
            await ZoomToAsync(Model.Extent);
            _preventChangingContext =  false;
        }, null, false);

        public ICommand PanToCommand => _panToCommand ??= CommandBase.CreateAsyncCommand<object>(async p =>
            {
                // Limit only one action
                if (_preventChangingContext) return;

                // Run
                await PanToAsync(p);
                // The flag stays set for TaskDelayMin after the pan finishes, so commands issued
                // in that interval are ignored.
                await Task.Delay(Constants.Editing.TaskDelayMin);
                _preventChangingContext =  false;
            }, null, null, false);

        public ICommand PanToFastCommand => _panToFastCommand ??= CommandBase.CreateAsyncCommand<IdentifyObjectViewModel>(async p =>
            {
                using var tracker = new UsageTracker(ComponentName);
                tracker.TrackFeatureUsage([StatisticsPropertyType.PanFast]);

                // Limit only one action
                if (_preventChangingContext) return;
                if (p is not IdentifyObjectViewModel idObj) return;
                
                try {
                    await PanToAsync(p);
                    // The same delay runs inside the try, so the finally clears the flag only
                    // after it ends.
                    await Task.Delay(Constants.Editing.TaskDelayMin);
                } catch (Exception ex) {
                    _logger.Error(ex);
                } finally {
                    _preventChangingContext =  false;
                }
            }, null, null, false);

        public ICommand SelectCommand => _selectCommand ??= CommandBase.CreateAsyncCommand<object>(async p =>
        {
            // Limit only one action
            if (_preventChangingContext) return;

            // Run
            await SelectAsync(p);
            // Runs only after SelectAsync completes, allowing the next action.
            _preventChangingContext =  false;
        }, null, null, false);

        public ICommand SelectFastCommand => _selectFastCommand ??= CommandBase.CreateAsyncCommand<IdentifyObjectViewModel>(async p =>
        {
            using var tracker = new UsageTracker(ComponentName);
            tracker.TrackFeatureUsage([StatisticsPropertyType.SelectFast]);

            // Limit only one action
            if (_preventChangingContext) return;
            if (p is not IdentifyObjectViewModel idObj) return;
            
            try {
                await SelectAsync(p);
            } catch (Exception ex) {
            _logger.Error(ex);
            } finally {
                _preventChangingContext =  false;
            }
        }, null, null, false);

        /// <summary>
        /// The parameter must be an IdentifyObjectViewModel, but it is not passed on: SelectAsync
        /// receives null.
        /// </summary>
        public ICommand UnselectCommand => _unselectCommand ??= CommandBase.CreateAsyncCommand<object>(async p =>
            {
                using var tracker = new UsageTracker(ComponentName);
                tracker.TrackFeatureUsage([StatisticsPropertyType.Unselect]);

                // Limit only one action
                if (_preventChangingContext) return;
                if (p is not IdentifyObjectViewModel idObj) return;

                try {
                    await SelectAsync(null);
                } catch (Exception ex) {
                    _logger.Error(ex);
                } finally {
                    _preventChangingContext =  false;
                }
            }, null, null, false);

        /// <summary>
        /// Returns false when GetBy finds no view model for p, otherwise that view model's
        /// IsSelectable value.
        /// </summary>
        private bool IsSelectable(object p)
        {
            // Check if current item is selectable
            var objVM = GetBy(p);
            if (objVM == null) return false;
            return objVM.IsSelectable;
        }

            /// <summary>
            /// Copies the attributes of the given AttributesViewModel, under the same flag guard,
            /// logging and clearing as the Fast commands.
            /// </summary>
            public ICommand CopyAttributesCommand => _copyAttributesCommand ??= CommandBase.CreateAsyncCommand<AttributesViewModel>(async attributesViewModel =>
            {
                using var tracker = new UsageTracker(ComponentName);
                tracker.TrackFeatureUsage([StatisticsPropertyType.CopyAttributes]);

                // Limit only one action
                if (_preventChangingContext) return;

                // Run
                try
                {
                    await CopyAttributesAsync(attributesViewModel as AttributesViewModel);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);
                }
                finally
                {
                    _preventChangingContext = false;
                }
            }, null, null, false);
    }
}
