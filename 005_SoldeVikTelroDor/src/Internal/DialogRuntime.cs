/*
 * Supplies the add-in's user-interface services on top of WPF message boxes and the ArcGIS Pro
 * SDK. These cover confirmations and notices, a progress dialog that runs work on the QueuedTask
 * thread, folder and item pickers, stand-alone windows hosting a TableControl or MapControl, and
 * drop-handler wiring. RegisterRuntime installs one instance as UI.UIRuntime.Current when none is
 * set, then calls Initialize, which captures the calling thread's dispatcher and synchronization
 * context. CheckUpdateInfo polls the downloader's waiting flags and, when version information is
 * obtained, queues two work items that consume it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using vmDownload = SoldeVik.TelroDor.ArcGISPro.AddIn.Downloader.VersionManager.VmDownload;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DialogRuntime : UI.UIRuntime
    {
        /// <summary>
        /// Static, so every DialogRuntime instance shares one busy flag; IsBusy only reads and
        /// writes it, with no locking.
        /// </summary>
        private static bool busy;

        public override bool IsBusy
        {
            get { return busy; }
            set { busy = value; }
        }

        //----------------------------------------------------------------------

        public override void CheckUpdateInfo()
        {
            // Starts as the default value and is filled through the ref argument; the queued work
            // items receive it only when DownloadVersionInfoAsync returns true.
            ProjectMetadata versionInfo = default;

            try
            {
                bool isNotIvWaitingOnNetwork = SoldeVik.TelroDor.ArcGISPro.AddIn.Downloader.Downloader.IsNotIvWaitingOnNetwork();

                // In this branch SetIvWaitingResponse is called after the response check, whether
                // or not a download happened; in the other branch only SetIvNotWaitingOnNetwork is
                // called.
                if (isNotIvWaitingOnNetwork)
                {
                    bool isNotIvWaitingResponse = SoldeVik.TelroDor.ArcGISPro.AddIn.Downloader.Downloader.IsNotIvWaitingResponse();

                    if (isNotIvWaitingResponse)
                        if (vmDownload.DownloadVersionInfoAsync(ref versionInfo))
                        {
                            // Both work items get the same versionInfo and are queued separately,
                            // so they may run concurrently and in either order.
                            SoldeVik.TelroDor.Thread.ThreadPool.QueueUserWorkItem(ArcGISPro.AddIn.Downloader.getVersionMessage.GetDownBoxMessage(versionInfo));
                            SoldeVik.TelroDor.Thread.ThreadPool.QueueUserWorkItem(new ArcGISPro.AddIn.Downloader.ThreadManager.IvThreadManager(versionInfo));
                        }

                    SoldeVik.TelroDor.ArcGISPro.AddIn.Downloader.Downloader.SetIvWaitingResponse();
                }
                else
                {
                    SoldeVik.TelroDor.ArcGISPro.AddIn.Downloader.Downloader.SetIvNotWaitingOnNetwork();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the downloader calls is logged and swallowed, so no failure
                // reaches the caller.
                GeneralTools.Tools.AppTraceTools.LogError(ex, "");
            }
        }

        internal static void RegisterRuntime()
        {
            try
            {
                // Only the first registration takes effect; later calls see a non-null Current and
                // do nothing.
                if (UI.UIRuntime.Current == null)
                {
                    var runtime = new DialogRuntime();
                    // Current is assigned before Initialize, so if Initialize throws, the error is
                    // logged and the instance stays registered.
                    UI.UIRuntime.Current = runtime;
                    runtime.Initialize();
                }
                return;
            }
            catch (Exception ex) { GeneralTools.Tools.AppTraceTools.LogError(ex, ""); }
        }

        //----------------------------------------------------------------------

        public override bool? ConfirmAction(string text, string caption, bool canCancel)
        {
            // The result maps Yes to true and No to false. Anything else, such as Cancel when
            // canCancel allows it, maps to null. Yes is the default button.
            var buttons = canCancel ? System.Windows.MessageBoxButton.YesNoCancel : System.Windows.MessageBoxButton.YesNo;
            switch (System.Windows.MessageBox.Show(text, caption, buttons, System.Windows.MessageBoxImage.Question,
                          System.Windows.MessageBoxResult.Yes))
            {
                case System.Windows.MessageBoxResult.Yes:
                    return true;
                case System.Windows.MessageBoxResult.No:
                    return false;
                default:
                    return null;
            }
        }

        public override void ShowInfo(string text, string caption)
        {
            ShowMessage(text, caption, System.Windows.MessageBoxImage.Information);
        }

        public override void ShowWarning(string text, string caption)
        {
            ShowMessage(text, caption, System.Windows.MessageBoxImage.Warning);
        }

        public override void ShowError(string text, string caption)
        {
            ShowMessage(text, caption, System.Windows.MessageBoxImage.Error);
        }

        /// <summary>
        /// ShowInfo, ShowWarning and ShowError all call this and differ only in the icon; the box
        /// has a single OK button and its result is ignored.
        /// </summary>
        private static void ShowMessage(string text, string caption, System.Windows.MessageBoxImage icon)
        {
            System.Windows.MessageBox.Show(text, caption, System.Windows.MessageBoxButton.OK, icon);
        }

        public override async Task RunWithProgressDialog(string caption, string text, Func<Core.ICancelTracker, Task> handler)
        {
            // A null handler completes at once without showing any dialog.
            if (handler == null)
                return;
            using (var pd = new ArcGIS.Desktop.Framework.Threading.Tasks.ProgressDialog(caption, text, false))
            using (var cancelableSource = new ArcGIS.Desktop.Framework.Threading.Tasks.CancelableProgressorSource(pd))
            {
                var progressor = cancelableSource.Progressor;
                // The handler reaches the progressor only through ProgressTracker; the using
                // blocks dispose the tracker first, then the source, then the dialog.
                using (var tracker = new ProgressTracker(progressor))
                {
                    // QueuedTask.Run executes the handler on ArcGIS Pro's worker thread, so it may
                    // call SDK methods bound to that thread. Awaiting inside the using blocks
                    // keeps all three disposables alive until the handler's task completes.
                    await ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => handler(tracker), progressor, TaskCreationOptions.None);
                }
            }
        }
        //----------------------------------------------------------------------

        public override string ShowSelectFolderDialog(string title)
        {
            var dlg = new ArcGIS.Desktop.Catalog.OpenItemDialog
            {
                Title = title,
                Filter = ArcGIS.Desktop.Catalog.ItemFilters.Folders,
                MultiSelect = false
            };
            // ShowDialog returns a nullable bool; anything but true yields null, and so does an
            // empty selection.
            if (dlg.ShowDialog() != true)
                return null;
            var item = dlg.Items.FirstOrDefault();
            return item != null ? item.Path : null;
        }

        public override async Task ShowAddFolderConnectionDialog()
        {
            // Any failure, from the dialog or from adding items, is swallowed without logging,
            // unlike the other methods here.
            try
            {
                var openItemDialog = new ArcGIS.Desktop.Catalog.OpenItemDialog()
                {
                    Title = "",
                    Filter = "",
                    MultiSelect = true,
                };
                openItemDialog.ShowDialog();
                // The selection is copied to an array on the calling thread before switching to
                // the QueuedTask thread.
                var items = openItemDialog.Items.ToArray();

                await ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() =>
                {
                    // Only selected items that implement IProjectItem are added to the current
                    // project; others are skipped.
                    foreach (var projectItem in items.OfType<ArcGIS.Desktop.Core.IProjectItem>())
                        ArcGIS.Desktop.Core.Project.Current.AddItem(projectItem);
                }, TaskCreationOptions.None);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Chooses the viewing mode from the item's path, testing top to bottom; the first match
        /// returns. A null item gives an empty path, which fails every test and yields Map. For
        /// example, a path ending in .mxd passes the EndsWith test in the first group. It then gets
        /// SceneGlobal or SceneLocal depending on IsHiddenExt(item, ".sxd").
        /// </summary>
        private ArcGIS.Core.CIM.MapViewingMode GetMapViewingMode(ArcGIS.Desktop.Core.Item item)
        {
            var itemPath = item is not null ? SmartCatalogTool.GetPath(item) : string.Empty;
            if (itemPath.EqualsEx(".sxd") ||
                    !string.IsNullOrEmpty(itemPath) && itemPath.EndsWith(".mxd") ||
                    itemPath.EqualsEx(".mdb"))
                return SmartCatalogTool.IsHiddenExt(item, ".sxd")
                    ? ArcGIS.Core.CIM.MapViewingMode.SceneGlobal
                    : ArcGIS.Core.CIM.MapViewingMode.SceneLocal;
            if (itemPath.EqualsEx(".gdb") || itemPath.EqualsEx(".gdb"))
                return ArcGIS.Core.CIM.MapViewingMode.SceneGlobal;
            if (itemPath.EqualsEx(".sxd") || itemPath.EqualsEx(".sxd"))
                return ArcGIS.Core.CIM.MapViewingMode.SceneLocal;
            return itemPath.EqualsEx(".mxd")
                ? ArcGIS.Core.CIM.MapViewingMode.MapStereo
                : ArcGIS.Core.CIM.MapViewingMode.Map;
        }

        /// <summary>
        /// Creates a path item from the wrapper's path the same way ShowTableViewWindow does, and
        /// reports whether StandaloneTablesDropDown.IsTable accepts it.
        /// </summary>
        public override bool CanShowTableViewWindow(ItemWrapper item)
        {
            if (item is null)
                return false;
            var itemStr = SmartCatalogTool.GetPath(item);
            var table =
                ArcGIS.Desktop.Core.ItemFactory.Instance.Create(itemStr, ArcGIS.Desktop.Core.ItemFactory.ItemType.PathItem);
            return table is not null && StandaloneTablesDropDown.IsTable(table);
        }

        public override void ShowTableViewWindow(ItemWrapper item)
        {
            if (item is null)
                return;

            var itemStr = SmartCatalogTool.GetPath(item);
            var table = ArcGIS.Desktop.Core.ItemFactory.Instance
                .Create(itemStr, ArcGIS.Desktop.Core.ItemFactory.ItemType.PathItem);
            if (table is null)
                return;
            // A MapViewWindow hosts the table control, titled with the item's path and owned by
            // the application's main window when one exists.
            var xTableViewWindow = new UI.View.SmartCatalog.MapViewWindow();
            xTableViewWindow.Owner = System.Windows.Application.Current?.MainWindow;
            xTableViewWindow.Title = table.Path;

            var control = new ArcGIS.Desktop.Editing.Controls.TableControl()
            {
                TableContent = ArcGIS.Desktop.Editing.Controls.TableControlContentFactory.Create(table),
            };

            // Unloading the control closes the window, and closing the window disposes the
            // control. The null check and reset in DisposeControl make that disposal happen at
            // most once.
            void CloseWindow(object sender, System.EventArgs e)
            {
                xTableViewWindow.Close();
            }
            control.Unloaded += CloseWindow;
            xTableViewWindow.SetControl(control);
            xTableViewWindow.Show();
            void DisposeControl(object sender, System.EventArgs e)
            {
                if (control != null)
                {
                    control.Dispose();
                    control = null;
                }
            }
            xTableViewWindow.Closed += DisposeControl;
        }

        /// <summary>
        /// Turns each wrapper into a path item and keeps those SmartCatalogTool.CanOpen accepts,
        /// minus paths ending in .sxd. The result is a new array on each call, so
        /// CanShowMapViewWindow and ShowMapViewWindow each build their own. A null array throws
        /// from Select.
        /// </summary>
        private static ArcGIS.Desktop.Core.Item[] GetMapItems(ItemWrapper[] items) =>
            [
            .. items.Select(i => ArcGIS.Desktop.Core.ItemFactory.Instance.Create(SmartCatalogTool.GetPath(i),
                ArcGIS.Desktop.Core.ItemFactory.ItemType.PathItem))
            .Where(f => SmartCatalogTool.CanOpen(f))
            .Where(f => !SmartCatalogTool.GetPath(f).EndsWith(".sxd"))
            ];

        public override bool CanShowMapViewWindow(ItemWrapper[] items) =>
            GetMapItems(items).Length > 0;

        public override void ShowMapViewWindow(ItemWrapper[] iws)
        {
            var items = GetMapItems(iws);
            if (items.Length == 0)
                return;
            var mapViewingMode = ArcGIS.Core.CIM.MapViewingMode.Map;
            // The mode comes from the item only when exactly one remains; two or more items open
            // in plain Map mode.
            if (items.Length == 1)
            {
                var item = items.First();
                mapViewingMode = GetMapViewingMode(item);
            }
            var xMapViewWindow = new UI.View.SmartCatalog.MapViewWindow();
            xMapViewWindow.Owner = System.Windows.Application.Current?.MainWindow;
            // The title lists at most nb paths. With 7 items it shows the first 5 joined by
            // commas, followed by " with 2 more...". A null path contributes an empty entry.
            var nb = 5;
            var paths = items.Length <= nb ? string.Join(", ", [.. items.Select(s => s.Path ?? "")]) :
                string.Join(", ", [.. items.Take(nb).Select(s => s.Path ?? "")]) + $" with {items.Length - nb} more...";
            xMapViewWindow.Title = paths;
            var control = new ArcGIS.Desktop.Mapping.Controls.MapControl()
            {
                ViewContent = ArcGIS.Desktop.Mapping.Controls.MapControlContentFactory.Create(items, null, mapViewingMode),
            };
            void CloseWindow(object sender, System.EventArgs e)
            {
                xMapViewWindow.Close();
            }
            // Same lifetime wiring as the table window: unloading closes the window, and closing
            // disposes the MapControl once.
            control.Unloaded += CloseWindow;
            xMapViewWindow.SetControl(control);
            xMapViewWindow.Show();
            void DisposeControl(object sender, System.EventArgs e)
            {
                if (control != null)
                {
                    control.Dispose();
                    control = null;
                }
            }
            xMapViewWindow.Closed += DisposeControl;
        }

        protected override void Initialize()
        {
            // Dispatcher.CurrentDispatcher belongs to whichever thread calls this, so registration
            // must happen on the UI thread for MainThreadDispatcher to target it.
            // SynchronizationContext.Current may be null on a thread that has none.
            MainThreadDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            SynchronizationContext = System.Threading.SynchronizationContext.Current;
        }

        public override void SetDropHandler(System.Windows.UIElement element, object dataContext)
        {
            // Only a data context implementing IDropTarget enables dropping; any other object,
            // including null, leaves the element unchanged.
            var dropTarget = dataContext as ArcGIS.Desktop.Framework.DragDrop.IDropTarget;
            if (dropTarget is not null)
            {
                element.AllowDrop = true;
                ArcGIS.Desktop.Framework.DragDrop.DragDrop.SetDropHandler(element, dropTarget);
            }
        }
    }
}
