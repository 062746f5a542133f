/*
 * Builds the catalog view model's commands and panel event handlers. Each command property creates
 * its command on first read and reuses it afterwards, and the command's private method acts on
 * items taken from the panels. Failures are caught and passed to ShowMessage, and usage statistics
 * are sent in finally blocks. Copy runs on a background task inside RunLongOperation, which gives
 * it a progress tracker. Panel events refresh panels and then forward a text through the shared
 * messageCallback field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ArcGIS.Desktop.Core.CommonDialog;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.UI.Common;
using Resource = SoldeVik.TelroDor.Properties.Resources;
using SoldeVik.TelroDor.UI.Common.Options;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public sealed partial class TotalCatalogViewModel : BaseViewModel, ITotalCatalogViewModel, IAvailabilityChecker, IHelp
    {
        #region Events

        private void ViewGeometry()
        {
            if (!statistics) return;
            try
            {
                UsageStatistics.Instance.SendStat(StatisticsName, StatisticsPropertyType.ViewGeometry);
                // Parent entries are filtered out, so a selection of one parent and two items
                // yields two wrappers, and a selection of parents alone ends the method early.
                var items = SelectedPanel.GetSelectedItems().Where(x => x is not ParentItemViewModel).ToArray();
                if (items.Length == 0) return;
                var geometries = items.Select(x => x.GetItemWrapper()).ToArray();
                // Acts as a toggle: if the viewer reports that it is open for these wrappers it is
                // closed, otherwise it is opened with them.
                if (GeometryViewer.IsOpen(geometries))
                    GeometryViewer.Close();
                else
                    GeometryViewer.Open(geometries);
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
            }
            finally
            {
                UsageStatistics.Instance.SendProperties(StatisticsName, false);
            }
        }

        /// <summary>
        /// The `??` assignment creates the command on first read, and every later read returns that
        /// same cached instance.
        /// </summary>
        public ICommand OpenTableCommand => _openTableCommand ?? (_openTableCommand = new RelayCommand(_ => InMemoryTableWindow.Open(SelectedPanel)));

        public IAsyncCommand CopyCommand => _copyCommand ?? (_copyCommand = AsyncCommandFactory.CreateAsyncCommand(async () => await DoCopy(), null, false));
        private async Task DoCopy()
        {
            try
            {
                // The copy runs on the thread pool through StartNew, and GetItems is evaluated
                // inside that task. The tracker is passed in as the cancel tracker so the copy can
                // use it.
                await RunLongOperation(StatisticsName, x => Task.Factory.StartNew(() => Tool.Copy(GetItems().ToArray(), Settings, x)));
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
            }
            finally
            {
                UsageStatistics.Instance.SendProperties(StatisticsName, true);
            }
        }

        public IAsyncCommand MoveCommand => _moveCommand ?? (_moveCommand = AsyncCommandFactory.CreateAsyncCommand(async () => await DoMove(), null, false));


        public IAsyncCommand NewFolderCommand => _newFolderCommand ?? (_newFolderCommand = AsyncCommandFactory.CreateAsyncCommand(async () => await DoNewFolder(), null, false));

        private async Task DoNewFolder()
        {
            try
            {
                HashSet<string> renamedItems;
                // AddFolder is called again after every round that returns true, and each round
                // shows that round's renamed items. The loop ends on the first false result.
                while (AddFolder(out renamedItems))
                {
                    ShowAddedFolders(renamedItems);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
            }
        }
        
        public IAsyncCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = AsyncCommandFactory.CreateAsyncCommand(async () => await DoDelete(), null, false));

        #endregion

        #region Privates

        #region Copy/Move

        /// <summary>
        /// Each refresh is awaited, so the file system, map and smart catalog panels refresh one
        /// after another in that order.
        /// </summary>
        private async Task RefreshPanels()
        {
            await RefreshFileSystemPanel();
            await RefreshMapPanel();
            await RefreshSmartCatalogPanel();
        }

        #endregion

        private void OnPanelMessageReceived(string message)
        {
            messageCallback?.Invoke(message);
        }

        private async void OnPanelItemRenamed(object sender, ItemRenamedEventArgs e)
        {
            await RefreshFileSystemPanel();
            await RefreshMapPanel();
            try
            {
                OnPanelMessageReceived(string.Format(Resource.ItemRenamedTo, e.Old, e.New));
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
            }
        }

        private async void OnPanelItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            await RefreshMapPanel();
            // The message is posted three seconds after the map refresh finishes.
            await Task.Delay(3000);
            string message = string.Format(Resource.ItemRenamedTo, e.Old, e.New);
            OnPanelMessageReceived(message);
        }
        #endregion

        #region Privates

        private async Task RunLongOperation(string name, Func<ICancelTracker, Task> operation)
        {
            // The using block disposes the tracker even when the operation throws. Show is reached
            // only when the awaited operation completes without throwing.
            using (var tracker = new ProgressManagerTracker())
            {
                await operation(tracker);
                tracker.Show(name);
            }
        }

        private void ShowMessage(string message)
        {
            // When no callback is set, the message is dropped without error.
            messageCallback?.Invoke(message);
        }
        #endregion
    }
}
