/*
 * Implements the two-panel catalog's move and new-folder commands, plus the handlers for a panel's
 * rename and item-change events. Both commands work from the active panel. A move sends the active
 * panel's available selected items into the other panel's current item, and new-folder creates a
 * directory under the active panel's current folder. Each command asks the user through
 * Proxy.NewPath, wraps the work in statistics start and end calls, refreshes the affected panels
 * and reports failures through Message.Error. The event handlers pass the changed paths to
 * ActivePanelChangedAsync and log any failure.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using System;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Options;
using ArcGIS.Desktop.Core;
using System.ComponentModel;
using ArcGIS.Desktop.Mapping.Events;
using System.IO;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;
public sealed partial class TotalCatalogViewModel : BaseViewModel, ITotalCatalogViewModel, IAvailabilityChecker, IHelp {

   private async Task DoMove() {
      if (!IsAvailable)
         return;

      try {
         try {
            var tw = new CatalogSelection();
            CatalogPanelViewModel activePanelVM = ActivePanel;
            // The target panel is whichever of the two is not active, so a move always goes across
            // panels.
            CatalogPanelViewModel otherPanelVM = activePanelVM != LeftPanel ? LeftPanel : RightPanel;

            // Unavailable selected entries are dropped, so an all-unavailable selection ends the
            // move with no prompt.
            tw.items = activePanelVM.SelectedItems.Where(x => x.IsAvailable).Select(x => x.Item).ToArray();
            int len = tw.items.Length;
            if (len == 0)
               return;

            tw.targetItem = otherPanelVM.CurrentItem;
            _ = tw.targetItem.Path;
            // The target item is used as the paste destination when it can accept a paste itself;
            // otherwise its container is used, and a null here stops the move silently.
            tw.container = tw.targetItem as ICatalogPaster ?? tw.targetItem.Container as ICatalogPaster;

            if (tw.container == null)
               return;

            // Refuses a move whose target sits in the selected items' own hierarchy.
            if (!tw.items.CheckParents(tw.container, tw.targetItem)) {
               Message.Error(Message.error_SmartCatalog_internalConflict, null);
               return;
            }

            string itemName = tw.items[0].Name;
            string name = (len > 1) ? string.Format(Message.message_SmartCatalog_copy_multiple, len) : string.Format(Message.message_SmartCatalog_copy_singleton, itemName);
            // One item proposes the target path plus that item's name; several items propose only
            // the target path.
            string path = (len > 1) ? tw.targetItem.Path : System.IO.Path.Combine(tw.targetItem.Path, itemName);

            NewPathViewModel copyNewPath = new();
            copyNewPath.Name = name;
            copyNewPath.Folder = path;
            copyNewPath.MakeUnique = true;

            // A null or empty dialog result means the user cancelled, so nothing is moved.
            if (Proxy.NewPath(this, copyNewPath).IsNullOrEmpty())
               return;

            this.StatisticsName.RecordStart(StatisticsPropertyType.Move);

            // Refreshing waits until the move finishes, so both panels show the result.
            await RunLongOperationAsync(nameof(Message.message_SmartCatalog_copy_total), tw.MoveItemsAsync);

            await otherPanelVM.RefreshAsync();
            await activePanelVM.RefreshAsync();
         } catch (Exception ex) {
            Message.Error(Message.error_SmartCatalog_move, ex);
         }
      } finally {
         // Runs on every exit, including the early returns before RecordStart.
         this.StatisticsName.RecordEnd(false);
      }
   }

   private async Task OnNewItemButton() {
      var filter = new NewFolderFilter();
      if (!IsAvailable)
         return;

      CatalogPanelViewModel activePanelVM = ActivePanel;
      if (activePanelVM.CurrentItem is not FolderConnectionWrapper activeItem)
         return;
      // Starts empty so the error message below still has a value if path building fails.
      filter.newFolderPath = "";

      try {
         try {
            var startFolder = activeItem.Path;

            string newname = Message.message_SmartCatalog_NewFolder;
            filter.newFolderPath = System.IO.Path.Combine(startFolder, newname);
            int count = 2;
            // Counter names start at 2 and go up until no directory or file has that name; for
            // example, if the default name is taken, the next try formats with 2, then 3.
            while (Directory.Exists(filter.newFolderPath) || File.Exists(filter.newFolderPath)) {
               newname = string.Format(Message.cmReservedWhenRename, count++);
               filter.newFolderPath = System.IO.Path.Combine(startFolder, newname);
            }

            NewPathViewModel newPath = new();
            newPath.Name = Message.message_SmartCatalog_NewFolderEditableContent;
            // Only the bare name is proposed; the returned name is joined to the start folder
            // again below.
            newPath.Folder = newname;

            newname = Proxy.NewPath(this, newPath);
            if (string.IsNullOrEmpty(newname))
               return;

            filter.newFolderPath = System.IO.Path.Combine(startFolder, newname);

            this.StatisticsName.RecordStart(StatisticsPropertyType.NewFolder);

            Directory.CreateDirectory(filter.newFolderPath);
            await activePanelVM.RefreshAsync();

            // After the refresh, the new folder is found by its path and selected if present.
            var item = activePanelVM.Items.FirstOrDefault(filter.MatchesNewFolder);
            if (item != null)
               activePanelVM.Select(item);

            CatalogPanelViewModel otherPanelVM = activePanelVM != LeftPanel ? LeftPanel : RightPanel;
            // The other panel is refreshed only when it shows the same folder, so the new folder
            // appears there too.
            if (string.Equals(activePanelVM.CurrentItem.Path, otherPanelVM.CurrentItem.Path))
               await otherPanelVM.RefreshAsync();
         } catch (Exception ex) {
            Message.Error(string.Format(Message.error_SmartCatalog_createFolder, filter.newFolderPath), ex);
         }
      } finally {
         this.StatisticsName.RecordEnd(false);
      }
   }

   /// <summary>
   /// This is an async void event handler, so exceptions are logged here instead of escaping to the
   /// caller.
   /// </summary>
   private async void BtnPanelViewModelItemsRenamed(object sender, ItemRenamedEventArgs e) {
      try {
         try {
            this.StatisticsName.RecordStart(StatisticsPropertyType.Rename);

            CatalogPanelViewModel activePanelVM = (CatalogPanelViewModel)sender;

            var awaited = ActivePanelChangedAsync(activePanelVM, new[] {
               e.NewPath
            });

            await awaited;

         } catch (Exception ex) {
            ex.LogException();
         }
      } finally {
         this.StatisticsName.RecordEnd(false);
      }
   }

   /// <summary>
   /// Unlike the rename handler, this one records no statistics and only forwards the changed
   /// paths.
   /// </summary>
   private async void BtnPanelViewModelItemsChanged(object sender, ItemsChangedEventArgs e) {
      try {
         CatalogPanelViewModel activePanelVM = (CatalogPanelViewModel)sender;

         var awaited = ActivePanelChangedAsync(activePanelVM, e.Paths);

         await awaited;

      } catch (Exception ex) {
         ex.LogException();
      }
   }
}
