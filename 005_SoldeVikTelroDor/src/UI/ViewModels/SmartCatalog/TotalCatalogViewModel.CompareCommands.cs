/*
 * Adds the catalog view's commands for creating a feature class or table, comparing two selected
 * items (features, tables, rasters or files), checking and repairing geometry, and changing the
 * current selection. Each command is created on first read of its property and cached in a backing
 * field through `??=`, so bindings reuse one instance. The compare and geometry commands first
 * resolve their operands through GetItemsForCompare, which reads the FilterCompare and
 * PassivePanel selections. Creation commands read FilterCompare and clear it when done, and the
 * selection commands act on FilterCompare directly.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Options;
using RelayCommand = SoldeVik.Mvvm.Commands.RelayCommand;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public sealed partial class TotalCatalogViewModel : BaseViewModel, ITotalCatalogViewModel, IAvailabilityChecker, IHelp
    {
        private ICommand _createFeatureClassCommand;
        public ICommand CreateFeatureClassCommand
        {
            // After a creation attempt, the connection is reloaded only if a feature class came
            // back. FilterCompare is then cleared whether or not creation succeeded, so the next
            // run needs a new target.
            get { return _createFeatureClassCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
            {
                var featureClass = await Utility.CreateFeatureClassWithChecks(FilterCompare);
                if (featureClass != null)
                    await ReloadConnectionAsync(FilterCompare);
                FilterCompare = null;
            }, null, false); }
        }

        private ICommand _createTableCommand;
        public ICommand CreateTableCommand
        {
            // Mirrors CreateFeatureClassCommand: reload on a non-null table, then clear
            // FilterCompare in every case.
            get { return _createTableCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
            {
                var table = await Utility.CreateTableWithChecks(FilterCompare);
                if (table != null)
                    await ReloadConnectionAsync(FilterCompare);
                FilterCompare = null;
            }, null, false); }
        }

        /// <summary>
        /// Returns the left and right operands, or null when FilterCompare holds no selected
        /// non-parent item. Parent items are filtered out before counting, so folder-like nodes
        /// never become operands.
        /// </summary>
        private Tuple<ItemViewModel, ItemViewModel> GetItemsForCompare()
        {
            var selectedCompareLeft = FilterCompare.SelectedItems.Where(x => !(x is ParentItemViewModel)).ToArray();
            var selectedCompareRight = PassivePanel.SelectedItems.Where(x => !(x is ParentItemViewModel)).ToArray();
            ItemViewModel itemCompareLeft = null;
            ItemViewModel itemCompareRight = null;

            // Two or more selections on the compare side take precedence: for example, items A, B
            // and C give (A, B), and the passive panel is ignored.
            if (selectedCompareLeft.Length > 1)
            {
                itemCompareRight = selectedCompareLeft[1];
                itemCompareLeft = selectedCompareLeft[0];
                return new (itemCompareLeft, itemCompareRight);
            }
            else if (selectedCompareLeft.Length == 1)
            {
                // With exactly one item on the compare side, the partner comes from the passive
                // panel's first non-parent selection.
                if (selectedCompareRight.Length > 0)
                {
                    var itemRight = selectedCompareRight.First();
                    var itemLeft = selectedCompareLeft.First();
                    return new (itemLeft, itemRight);
                }
                // With no passive partner the pair is returned with a null right item, so callers
                // that only need one item, such as the geometry commands, still work.
                return new (selectedCompareLeft.First(), null);
            }
            return null;
        }
        private ICommand _compareFeaturesCommand;
        public ICommand CompareFeaturesCommand
        {
            // Both operands are opened before the compare call, and the opened objects are passed
            // on as IDisposable (null if the cast fails). The returned task is discarded, so the
            // command completes without waiting for the comparison.
            get { return _compareFeaturesCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
            {
                var items = GetItemsForCompare();
                
                if (items == null)
                    return;
                var itemLeft = items.Item1;
                var itemRight = items.Item2;
                var leftLayerOrClass = Utility.OpenFromItemViewModelWithChecks(itemLeft);
                var rightLayerOrClass = Utility.OpenFromItemViewModelWithChecks(itemRight);
                _ = Utility.CompareLayersOrTablesWithChecks(itemLeft.Path, itemRight.Path, leftLayerOrClass as IDisposable, rightLayerOrClass as IDisposable);
            }, null, false); }
        }
        public ICommand CompareTablesCommand
        {
            // Same flow as CompareFeaturesCommand, cached in a separate field so each command is
            // bound on its own.
            get { return _compareTableCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
            {
                var items = GetItemsForCompare();

                if (items == null)
                    return;
                var itemLeft = items.Item1;
                var itemRight = items.Item2;
                var leftLayerOrClass = Utility.OpenFromItemViewModelWithChecks(itemLeft);
                var rightLayerOrClass = Utility.OpenFromItemViewModelWithChecks(itemRight);
                _ = Utility.CompareLayersOrTablesWithChecks(itemLeft.Path, itemRight.Path, leftLayerOrClass as IDisposable, rightLayerOrClass as IDisposable);
            }, null, false); }
        }
        private ICommand _compareTableCommand;

        public ICommand CompareRastersCommand
        {
            // Rasters are compared by path only, without opening them first. The result is
            // discarded, as in the other compare commands.
            get { return _compareRasters ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
            {
                var items = GetItemsForCompare();
                if (items == null)
                    return;
                var itemLeft = items.Item1;
                var itemRight = items.Item2;
                _ = Utility.CompareRastersWithChecks(itemLeft.Path, itemRight.Path);
            }, null, false); }
        }
        private ICommand _compareRasters;

        public ICommand CompareFilesCommand
        {
            // Builds text for a side-by-side merge view from the raw bytes of both files.
            get { return _compareFilesCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
            {
                var items = GetItemsForCompare();
                if (items == null)
                    return;
                var itemLeft = items.Item1;
                var itemRight = items.Item2;
                {
                    var fiLeft = new FileInfo(itemLeft.Path);
                    var fiRight = new FileInfo(itemRight.Path);
                    // Both files are read whole into memory before the size test decides whether
                    // their contents are used as text.
                    var byLeft = File.ReadAllBytes(itemLeft.Path);
                    var byRight = File.ReadAllBytes(itemRight.Path);
                    string leftA = null, leftB = null, rightA = null, rightB = null;
                    // Text is decoded only when both files are under 1,048,576 bytes (1024 ×
                    // 1024). A 2 MB file on either side leaves all four strings null, and the full
                    // paths are passed instead.
                    if (byLeft.Length < (1024*1024) && byRight.Length < (1024*1024))
                    {
                        try
                        {
                            // The left file's bytes go into rightA and rightB, and those are later
                            // passed next to the left file's name, so each name still pairs with
                            // its own content. A decode that throws leaves its variables null.
                            rightA = System.Text.Encoding.ASCII.GetString(byLeft);
                            leftA = System.Text.Encoding.ASCII.GetString(byRight);
                        }
                        catch { }

                        try
                        {
                            rightB = System.Text.Encoding.UTF8.GetString(byLeft);
                            leftB = System.Text.Encoding.UTF8.GetString(byRight);
                        }
                        catch {}
                    }
                    // UTF-8 text is preferred, then ASCII, then the file's full path. For example,
                    // a small file that decodes as UTF-8 is shown by its content, while an
                    // oversized one is shown as its path.
                    _ = AddInCore.OpinionatedSideBySideMerge(fiLeft.Name, rightB ?? rightA ?? fiLeft.FullName, fiRight.Name, leftB ?? leftA ?? fiRight.FullName);
                }
            }, null, false); }
        }
        private ICommand _compareFilesCommand;
        private ICommand _checkGeometryCommand;
        public ICommand CheckGeometryCommand
        {
            // Uses only the first operand, so a single selection on the compare side is enough.
            get { return _checkGeometryCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
            {
                var items = GetItemsForCompare();
                if (items == null)
                    return;
                var itemLeft = items.Item1;
                Utility.CheckGeometryWithChecks(itemLeft.Path);
            }, null, false); }
        }
        private ICommand _repairGeometryCommand;
        public ICommand RepairGeometryCommand
        {
            get { return _repairGeometryCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
            {
                // newGeom is an integer flag passed to the repair: 0 by default, 1 only when the
                // path is not locked and the user answers Yes.
                var items = GetItemsForCompare();
                int newGeom = 0;
                if (items == null)
                    return;
                {
                    // The prompt appears only when WeAreLocked returns false for the path, so for
                    // a locked path the repair runs with 0 and no question is asked.
                    if (!Utility.WeAreLocked(items.Item1.Path) && MessageBox.Show(@"Do you need to create a new geometry column?", @"Initial geometry repair", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        newGeom = 1;
                    }
                }
                var itemLeft = items.Item1;
                Utility.RepairGeometryWithChecks(itemLeft.Path, newGeom);
            }, null, false); }
        }
        
        public ICommand SelectAllCommand
        {
            // The three selection-changing commands are synchronous RelayCommands that ignore
            // their parameter and act on the current FilterCompare.
            get { return _selectAllCommand ??= new RelayCommand(param => FilterCompare.AutoSelectAll()); }
        }
        private ICommand _selectAllCommand;

        public ICommand SelectNoneCommand
        {
            get { return _selectNoneCommand ??= new RelayCommand(param => FilterCompare.AutoSelectNone()); }
        }
        private ICommand _selectNoneCommand;

        public ICommand InvertSelectionCommand
        {
            get { return _invertSelectionCommand ??= new RelayCommand(param => FilterCompare.AutoSelectInvert()); }
        }
        private ICommand _invertSelectionCommand;
        public ICommand SelectPointsCommand
        {
            // These three commands select by geometry type (point, line or polygon) within
            // FilterCompare.
            get { return _selectPointsCommand ??= new RelayCommand(param => FilterCompare.GeomSelectPt()); }
        }
        private ICommand _selectPointsCommand;
        public ICommand SelectPolylinesCommand
        {
            get { return _selectPolylinesCommand ??= new RelayCommand(param => FilterCompare.GeomSelectLn()); }
        }
        private ICommand _selectPolylinesCommand;
        public ICommand SelectPolygonsCommand
        {
            get { return _selectPolygonsCommand ??= new RelayCommand(param => FilterCompare.GeomSelectPy()); }
        }
        private ICommand _selectPolygonsCommand;
    }
}
