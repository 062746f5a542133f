/*
 * Handles the flash, pan, remove and bookmark commands of the identify view model. Each command
 * first returns unless InProgress is true and the parameter is non-null. It then records a
 * statistics entry chosen by the parameter's runtime type and hands the work to ModelUtils along
 * with Model. Exceptions are logged with a command-specific message and not rethrown. The finally
 * block calls LogStatisticsCommand(false) once the try has been entered.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using Microsoft.Toolkit.Uwp.Notifications;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed partial class IdentifyProViewModel : 
    BaseViewModel<IdentifyProTool>, 
    IAvailabilityChecker, 
    IDisposable
    {
        /// <summary>
        /// The parameter's runtime type picks the flash path: identify objects, table-of-contents
        /// items and coordinate values each take their own branch. Any other type does nothing
        /// beyond the finally call.
        /// </summary>
        private async Task FlashSelection(object p)
        {
            // This check sits outside the try, so a skipped command never reaches
            // LogStatisticsCommand.
            if (!InProgress || p == null)
                return;
            try
            {
                if (p is IdentifyObjectViewModel identifyObject)
                {
                    this.LogStatistics(StatisticsPropertyType.FlashFeature);
                    FlashSelectionAsync(identifyObject);
                }
                else if (p is TocItemViewModel tocObject)
                {
                    this.LogStatistics(StatisticsPropertyType.FlashLayer);
                    FlashLayerAsync(tocObject);
                }
                else if (p is CoordinateValue l)
                {
                    // Coordinate values add no statistics entry and are flashed through ModelUtils
                    // against the current Model.
                    await ModelUtils.FlashSelectionAsync(Model,l);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so a failed flash does not reach the
                // caller.
                _log.Error(Strings.FlashError, ex);
            }
            finally
            {
                this.LogStatisticsCommand(false);
            }
        }

        /// <summary>
        /// Any non-null parameter reaches GetExtentList, but only the two known view model types
        /// add a statistics entry.
        /// </summary>
        private async Task PanTo(object p)
        {
            if (!InProgress || p == null)
                return;
            try
            {
                if (p is IdentifyObjectViewModel)
                {
                    this.LogStatistics(StatisticsPropertyType.PanToFeature);
                }
                else if (p is TocItemViewModel)
                {
                    this.LogStatistics(StatisticsPropertyType.PanToLayer);
                }
                // The pan target is whatever extent list GetExtentList builds for this parameter.
                await ModelUtils.PanToAsync(Model, GetExtentList(p));
            }
            catch (Exception ex)
            {
                _log.Error(Strings.PanToError, ex);
            }
            finally
            {
                this.LogStatisticsCommand(false);
            }
        }

        /// <summary>
        /// This variant is typed to identify objects and is recorded under its own PanToFast
        /// statistics kind.
        /// </summary>
        private async Task PanToFast(IdentifyObjectViewModel p)
        {
            if (!InProgress || p == null)
                return;
            try
            {
                this.LogStatistics(StatisticsPropertyType.PanToFast);
                await ModelUtils.PanToAsync(Model, GetExtentList(p));
            }
            catch (Exception ex)
            {
                _log.Error(Strings.PanToError, ex);
            }
            finally
            {
                this.LogStatisticsCommand(false);
            }
        }

        private async Task RemoveLayer(object p)
        {
            if (!InProgress || p == null)
                return;
            try
            {
                if (p is IdentifyObjectViewModel)
                {
                    this.LogStatistics(StatisticsPropertyType.DeleteObject);
                }
                else if (p is TocItemViewModel)
                {
                    this.LogStatistics(StatisticsPropertyType.DeleteLayer);
                }
                // RemoveLayers turns the parameter into the items to remove. A null or empty
                // result exits without prompting, and the finally block still runs.
                var l = RemoveLayers(p);
                if (l == null || l.Length == 0)
                    return;
                // With a single item, that item is formatted into RemovedLayerToDo. With two or
                // more items, the generic multi-item message is used instead.
                string s = l.Length == 1 ? String.Format(Strings.RemovedLayerToDo, l[0]) : Strings.RemovedLayerToDoMulti;
                // Show returns a nullable bool, and only an explicit true goes on to removal.
                // False or null cancels.
                if (Utils.MessageBox.Show(Application.Current.MainWindow, s, Strings.ConfirmationButton, false) != true)
                    return;
                // The Model of every confirmed item is collected into one array for
                // ModelUtils.Remove.
                await ModelUtils.Remove(Model, l.Select(x => x.Model).ToArray());
            }
            catch (Exception ex)
            {
                _log.Error(Strings.RemoveLayerError, ex);
            }
            finally
            {
                this.LogStatisticsCommand(false);
            }
        }

        private async Task CreateBookmark(object p)
        {
            if (!InProgress || p == null)
                return;
            try
            {
                if (p is IdentifyObjectViewModel)
                {
                    this.LogStatistics(StatisticsPropertyType.CreateBookmarkFeature);
                }
                else if (p is TocItemViewModel)
                {
                    this.LogStatistics(StatisticsPropertyType.CreateBookmarkLayer);
                }
                // The bookmark name comes from ITocObject.GetNamesString. Parameters that do not
                // implement ITocObject get Strings.Missing.
                var ss = p is ITocObject ? ((ITocObject)p).GetNamesString() : Strings.Missing ;
                // The bookmark uses the same extent list that the pan commands build for this
                // parameter.
                var l = GetExtentList(p);
                await ModelUtils.CreateBookmark(Model, ss, l);
            }
            catch (Exception ex)
            {
                _log.Error(Strings.BookmarkError, ex);
            }
            finally
            {
                this.LogStatisticsCommand(false);
            }
        }
    }
}
