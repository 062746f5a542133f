/*
 * Implements the catalog panel's item commands. Four selection methods replace the shared
 * selection list with filtered catalog items of one geometry kind. Command properties lazily build
 * commands that open a table, copy paths, delete items or show an item in Explorer. Each action
 * returns at once when _catalog is null and wraps raw items with ItemWrapper.Create before
 * inspecting them. Failures are logged through Report.ReportLog instead of propagating. Navigation
 * state is not held here: Current and SetCurrent both go through _panel.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using System.IO;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System.Windows.Controls;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Editing;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Catalog;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public partial class CatalogPanelViewModel : BaseViewModel
    {
        /// <summary>
        /// Replaces the whole selection with the filtered items whose wrapped geometry type is
        /// "polyline"; the old selection is discarded, not extended, and no match leaves it empty.
        /// </summary>
        public void SelectPolylines()
        {
            if (_catalog == null) return;
            try
            {
                StatisticsManager.IncrementUsage(StatisticsName, StatisticsPropertyType.SelectPolylines);

                // ToArray runs the filter before Clear, so if wrapping or type lookup throws, the
                // previous selection is still intact when the error is logged.
                var itemsToSelect = _catalog.FilteredItems.Where(x => ItemWrapper.GetGeometryType(ItemWrapper.Create(x)) == "polyline").ToArray();

                // The finally block below calls EndUsage after success, failure or an early return
                // inside the try.
                _selectedItems.Clear();
                _selectedItems.AddRange(itemsToSelect);
            }
            catch (Exception err)
            {
                Report.ReportLog($"{Strings.PanelSelectErrorPolylines}", err);
            }
            finally
            {
                StatisticsManager.EndUsage(StatisticsName);
            }
        }

        /// <summary>
        /// Same replace-the-selection pattern, matching the type "polygon".
        /// </summary>
        public void SelectPolygons()
        {
            if (_catalog == null) return;
            try
            {
                StatisticsManager.IncrementUsage(StatisticsName, StatisticsPropertyType.SelectPolygons);

                var itemsToSelect = _catalog.FilteredItems.Where(x => ItemWrapper.GetGeometryType(ItemWrapper.Create(x)) == "polygon").ToArray();
                _selectedItems.Clear();
                _selectedItems.AddRange(itemsToSelect);
            }
            catch (Exception err)
            {
                Report.ReportLog($"{Strings.PanelSelectErrorPolygons}", err);
            }
            finally
            {
                StatisticsManager.EndUsage(StatisticsName);
            }
        }

        /// <summary>
        /// Same replace-the-selection pattern, matching the type "image".
        /// </summary>
        public void SelectRasters()
        {
            if (_catalog == null) return;
            try
            {
                StatisticsManager.IncrementUsage(StatisticsName, StatisticsPropertyType.SelectRasters);

                var itemsToSelect = _catalog.FilteredItems.Where(x => ItemWrapper.GetGeometryType(ItemWrapper.Create(x)) == "image").ToArray();

                _selectedItems.Clear();
                _selectedItems.AddRange(itemsToSelect);
            }
            catch (Exception err)
            {
                Report.ReportLog($"{Strings.PanelSelectErrorRasters}", err);
            }
            finally
            {
                StatisticsManager.EndUsage(StatisticsName);
            }
        }

        /// <summary>
        /// Same replace-the-selection pattern, matching the type "standAlone".
        /// </summary>
        public void SelectTables()
        {
            if (_catalog == null) return;
            try
            {
                StatisticsManager.IncrementUsage(StatisticsName, StatisticsPropertyType.SelectTables);

                var itemsToSelect = _catalog.FilteredItems.Where(x => ItemWrapper.GetGeometryType(ItemWrapper.Create(x)) == "standAlone").ToArray();
                _selectedItems.Clear();
                _selectedItems.AddRange(itemsToSelect);
            }
            catch (Exception err)
            {
                Report.ReportLog($"{Strings.PanelSelectErrorTable}", err);
            }
            finally
            {
                StatisticsManager.EndUsage(StatisticsName);
            }
        }

        /// <summary>
        /// Read from _panel on every access, so it always reflects the panel's latest navigation.
        /// </summary>
        public ItemWrapper Current
        {
            get { return _panel.Current; }
        }

        /// <summary>
        /// Forwards navigation to _panel.GoTo with itemToSelect and updateHistory unchanged;
        /// nothing is awaited, so the returned task is already complete.
        /// </summary>
        internal async Task SetCurrent(ItemWrapper value, ItemWrapper itemToSelect = null, bool updateHistory = true)
        {
            _panel.GoTo(value, itemToSelect, updateHistory);
        }


        /// <summary>
        /// Only the first selected entry that is not a ParentItemViewModel decides the result. For
        /// example, a selection of a parent folder followed by a table skips the folder and asks
        /// CanAddToMap about the table.
        /// </summary>
        public bool HasTable
        {
            get
            {
                var itemsToSelect = _selectedItems.Where(x => x is not ParentItemViewModel).ToArray();
                if (itemsToSelect.Length == 0) return false;

                var selectedItem = itemsToSelect.Select(x => ItemWrapper.Create(x)).ToArray().FirstOrDefault();
                if (selectedItem == null)
                    return false;

                return ItemWrapper.CanAddToMap(MapView.Active, selectedItem);
            }
        }

        public ICommand OpenTableCommand
        {
            get
            {
                // ??= builds the command on first read and returns the same instance afterwards.
                return _openTableCommand ??= new RelayCommand(_ => OpenTable());
            }
        }
        /// <summary>
        /// Picks the item the same way HasTable does, then adds it to the active map view when
        /// CanAddToMap allows; otherwise it only logs.
        /// </summary>
        internal void OpenTable()
        {
            if (_catalog == null) return;
            try
            {
                var itemsToSelect = _selectedItems.Where(x => x is not ParentItemViewModel).ToArray();
                if (itemsToSelect.Length == 0)
                    return;

                var selectedItem = itemsToSelect.Select(x => ItemWrapper.Create(x)).ToArray().FirstOrDefault();
                if (selectedItem == null)
                    return;

                StatisticsManager.IncrementUsage(StatisticsName, StatisticsPropertyType.ViewTable);

                // The check is repeated here because the command can run without HasTable being
                // read again for the current selection and map.
                if (!ItemWrapper.CanAddToMap(MapView.Active, selectedItem))
                {
                    Report.ReportLog(null);
                }
                else
                {
                    ItemWrapper.AddToMap(MapView.Active, selectedItem);
                }
            }
            catch (Exception err)
            {
                Report.ReportLog(null, err);
            }
            finally
            {
                StatisticsManager.EndUsage(StatisticsName);
            }
        }

        public ICommand CopyPathCommand
        {
            get
            {
                return _copyPathCommand ??= new RelayCommand(param => CopyPath());
            }
        }

        /// <summary>
        /// Unlike OpenTable, parent entries are not filtered out, so every selected entry
        /// contributes its path.
        /// </summary>
        internal void CopyPath()
        {
            if (_catalog == null) return;
            try
            {
                var items = _selectedItems.Select(x => ItemWrapper.Create(x)).ToArray();
                if (items.Length == 0) return;

                StatisticsManager.IncrementUsage(StatisticsName, StatisticsPropertyType.CopyPath);
                // Paths are joined one per line, so selecting items at paths A and B puts "A", a
                // newline and "B" on the clipboard.
                Clipboard.SetText(string.Join(Environment.NewLine, items.Select(x => x.Path)));
            }
            catch (Exception err)
            {
                Report.ReportLog(err);
            }
            finally
            {
                StatisticsManager.EndUsage(StatisticsName);
            }
        }

        public IAsyncCommand DeleteCommand
        {
            get
            {
                // Built once on first read and wraps Delete.
                return _deleteCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () => await Delete(), null, false);
            }
        }

        /// <summary>
        /// Confirms an active map and a Ready project, keeps only deletable selected items and
        /// builds a caption naming them. After the user confirms, the items go to the controller's
        /// DeleteAsync.
        /// </summary>
        internal async Task Delete()
        {
            if (_catalog == null)
                return;
            try
            {
                // The map and project state are read inside QueuedTask.Run, on the ArcGIS Pro
                // worker thread.
                var state = await QueuedTask.Run(
                    () =>
                        MapView.Active?.Map != null
                        && Project.Current?.State
                        == ApplicationState.Ready);
                if (!state)
                    return;

                var docObject = Current.DocumentWrapper;
                if (docObject == null) return;

                // Items failing CanDelete for the active view are dropped without notice; if none
                // remain, no question is shown.
                var itemsToDelete = _selectedItems.Select(x => ItemWrapper.Create(x)).Where(x => x.CanDelete(MapView.Active)).ToArray();
                if (itemsToDelete.Length == 0) return;

                // Items named A and B give the caption "(A, B)".
                var caption = "(" + string.Join(", ", itemsToDelete.Select(x => x.Name).ToArray()) + ")";
                if (Current.IsServerConnection() && Current?.Parent is ServerConnectionDataStore connectionDataStore)
                {
                    var caption2 = connectionDataStore.Caption;
                    // Keeps only the text after the last dot, so "srv.db.owner" becomes "owner"
                    // and the caption becomes "owner:(A, B)".
                    if (caption2.Contains('.'))
                        caption2 = caption2.Split('.').Last();
                    caption = string.Format("{0}:{1}", caption2, caption);
                }

                if (Current.IsProjectConnectionServer() && Current?.Parent is ProjectDataStore)
                {
                    var dsname = Current.Name;
                    var type = string.Empty;
                    // If the document wrapper matches both this check and the elastic check below,
                    // the elastic values overwrite these.
                    if (Current.DocumentWrapper is IEnterpriseDatabaseItem eDb)
                    {
                        dsname = eDb.Database;
                        type = eDb.Version.ToString();
                    }

                    if (Current.DocumentWrapper is ElasticDatabaseItem eDb2)
                    {
                        dsname = eDb2.Database;
                        type = eDb2.Version.ToString();
                    }

                    // Version, then a backslash, then the database name; the backslash is omitted
                    // when the version is empty. Version X and database D yield "X\D:(A, B)",
                    // which is then prefixed with the shortened parent caption and ": ".
                    caption = $"{type}{(string.IsNullOrEmpty(type) ? string.Empty : @"\")}{dsname}:{caption}";
                    var caption2 = Current.Parent.Caption;
                    if (caption2.Contains('.'))
                        caption2 = caption2.Split('.').Last();
                    caption = string.Format("{0}: {1}", caption2, caption);
                }

                // A locked project ends the command before any dialog appears.
                if (Project.Current.IsLocked)
                    return;

                if (!MessageBoxFactory.Question(string.Format(Strings.PanelDialogDeleteItem, caption), Strings.PanelDialogDeleteTitle))
                    return;

                // The inner try logs a controller failure separately, and its finally logs after
                // both success and failure.
                try
                {
                    Report.ReportLog(null, true);
                    await _panel.ViewModel.Controller.DeleteAsync(true, true, true, itemsToDelete);
                }
                catch (Exception err)
                {
                    Report.ReportLog(null, err);
                }
                finally
                {
                    Report.ReportLog(null);
                }
            }
            catch (Exception ex)
            {
                Report.ReportLog(null, ex);
            }
        }

        public ICommand ShowInExplorerCommand
        {
            get
            {
                // Built once on first read and calls ShowInExplorer.
                return _showInExplorerCommand ??= new RelayCommand(param => ShowInExplorer());
            }
        }
    }
}
