/*
 * Turns catalog items dragged out of a panel into an array of item wrappers, and pastes such
 * arrays dropped onto the panel into a target chosen from the hovered item or the catalog root.
 * StartDrag sets the drag data. DragOver checks it to set the effect and highlight. Drop then asks
 * PathRequested subscribers for a destination path and runs the paste through the long-operation
 * handler, refreshing the view model afterwards. The only shared state is the view model, the
 * handler and the subscribed path-request delegate.
 */
using ArcGIS.Desktop.Framework.DragDrop;
using System;
using SoldeVik.TelroDor.ArcGISPro.SmartCatalog;
using System.Linq;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using System.IO;
using SoldeVik.TelroDor.Tools.Statistics;
using System.Windows;
using SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.UI.Common;
using GongSolutions.Wpf.DragDrop;
using Resources = SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.Resources;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DragDropHandler : IDragSource, IDropTarget
    {
        private readonly CatalogPanelViewModel _vm;
        private readonly ILongOperationHandler _longOperationHandler;
        /// <summary>
        /// Backing delegate for PathRequested, invoked in Copy to let a subscriber confirm or
        /// change the destination path.
        /// </summary>
        private RequestPath _requestPath;

        public event RequestPath PathRequested
        {
            // Lock-free subscribe: the combined delegate is written only if the field still holds
            // the value just read, otherwise the loop retries with the fresher value, so
            // concurrent add/remove calls cannot lose a handler.
            add
            {
                RequestPath prev;
                RequestPath current;
                do
                {
                    prev = this._requestPath;
                    current = (RequestPath)Delegate.Combine(prev, value);
                } while (Interlocked.CompareExchange(ref _requestPath, current, prev) != prev);
            }
            remove
            {
                RequestPath prev;
                RequestPath current;
                do
                {
                    prev = this._requestPath;
                    current = (RequestPath)Delegate.Remove(prev, value);
                } while (Interlocked.CompareExchange(ref _requestPath, current, prev) != prev);
            }
        }

        public DragDropHandler(CatalogPanelViewModel vm, ILongOperationHandler longOperationHandler)
        {
            _vm = vm;
            _longOperationHandler = longOperationHandler;
        }

        /// <summary>
        /// Every drag may start; StartDrag decides whether any data is attached.
        /// </summary>
        public bool CanStartDrag(IDragInfo info) => true;

        public void Dropped(IDropInfo info) { }

        public void DragDropOperationFinished(DragDropEffects effects, IDragInfo info) { }

        public void DragCancelled() { }

        public bool TryCatchOccurredException(Exception ex) => false;

        public void StartDrag(IDragInfo info)
        {
            try
            {
                IEnumerable data = info.SourceItems;
                if (data is null) return;
                // Items that are not ItemViewModel or have CanCopy false are dropped, e.g. three
                // selected with one not copyable gives an array of two.
                var wrappers = data.OfType<ItemViewModel>().Where(vm => vm.CanCopy).Select(vm => vm.Item).ToArray();
                // With nothing copyable, info.Data stays unset, so DragOver and Drop find no
                // ItemWrapper[] and do nothing.
                if (wrappers.Length == 0) return;
                info.Data = wrappers;
                info.Effects = DragDropEffects.Copy;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private static DragSourceType GetDragSourceType(IDropInfo info)
        {
            var source = info.DragInfo;
            IEnumerable data = source is null ? null : source.SourceCollection;
            // Same collection instance means the drag started in this very panel.
            if (ReferenceEquals(info.TargetCollection, data)) return DragSourceType.CurrentPanel;
            // A source collection holding ItemViewModels means another panel; a null DragInfo or
            // other data counts as Outside.
            if (data?.OfType<ItemViewModel>().Any() == true) return DragSourceType.OtherPanel;
            return DragSourceType.Outside;
        }

        public void DragOver(IDropInfo info)
        {
            try
            {
                var wrappers = info.Data as ItemWrapper[];
                if (wrappers is null || wrappers.Length == 0) return;
                // Inside the same panel the Copy effect is set only when the target accepts the
                // paste, so an invalid drop is refused while hovering.
                if (GetDragSourceType(info) == DragSourceType.CurrentPanel)
                {
                    if (info.TargetItem is not ItemViewModel vm) return;
                    var targetWrapper = vm.Item;
                    // The hovered item pastes itself if it can, otherwise the catalog root is
                    // asked.
                    var target = targetWrapper as ICatalogPaster ?? _vm.Catalog as ICatalogPaster;
                    if (target is null) return;
                    if (!target.CanPaste(wrappers, targetWrapper)) return;
                    info.Effects = DragDropEffects.Copy;
                    info.DropTargetAdorner = DropTargetAdorners.Highlight;
                }
                else
                {
                    // From elsewhere the Copy effect is set before any check, so the drop is
                    // accepted even without a highlight; DoCopy later rejects unsupported targets
                    // with a message.
                    info.Effects = DragDropEffects.Copy;
                    if (info.TargetItem is not ItemViewModel vm) return;
                    var targetWrapper = vm.Item;
                    var target = targetWrapper as ICatalogPaster ?? _vm.Catalog as ICatalogPaster;
                    if (target is null) return;
                    if (target.CanPaste(wrappers, targetWrapper))
                    {
                        info.DropTargetAdorner = DropTargetAdorners.Highlight;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        public async void Drop(IDropInfo info)
        {
            try
            {
                var wrappers = info.Data as ItemWrapper[];
                if (wrappers is null || wrappers.Length == 0) return;
                var root = _vm.Catalog;
                var dragSourceType = GetDragSourceType(info);
                // Records which kind of source the drop came from.
                SingletonHolder2475.Record("DropFrom", StatisticsPropertyType.DropFrom, dragSourceType);
                if (dragSourceType == DragSourceType.CurrentPanel)
                {
                    if (info.TargetItem is not ItemViewModel vm) return;
                    var targetWrapper = vm.Item;
                    var targetParent = targetWrapper as ICatalogPaster ?? root as ICatalogPaster;
                    await DoCopy(wrappers, targetParent, targetWrapper);
                }
                else
                {
                    // Dropping on empty space, with no item under the cursor, targets the catalog
                    // root.
                    var target = info.TargetItem is ItemViewModel vm2 ? vm2.Item : root;
                    var targetParent = target as ICatalogPaster;
                    // A non-pasting target hands the paste to its parent, and the destination
                    // becomes the root unless the target's Path is exactly a backslash.
                    if (targetParent is null)
                    {
                        targetParent = target.Parent as ICatalogPaster;
                        if (target.Path != @"\") target = root;
                    }
                    await DoCopy(wrappers, targetParent, target);
                }
            }
            catch (Exception ex)
            {
                Log.HandleException(ex, Resources.Copy_Error);
            }
            finally
            {
                // Runs on every exit, including the early returns above and after an exception.
                SingletonHolder2265.RecordEnd("DropFrom", false);
            }
        }

        private async Task DoCopy(ItemWrapper[] sources, ICatalogPaster target, ItemWrapper targetWrapper)
        {
            // A missing paster is ignored silently, while a refused paste shows an error.
            if (target is null) return;
            if (!target.CanPaste(sources, targetWrapper))
            {
                UIUtils.Messager.ShowError(null, Resources.UnsupportedOperation, Resources.Caption);
                return;
            }
            await Copy(sources, target, targetWrapper);
        }

        private async Task Copy(ItemWrapper[] sources, ICatalogPaster target, ItemWrapper targetWrapper)
        {
            int count = sources.Length;
            string targetPath = targetWrapper.Path;
            bool multiple = count > 1;
            string name = sources[0].Name;
            string title = multiple ? string.Format(Resources.Copy_ItemsTemplate, (object)count) : string.Format(Resources.Copy_ItemTemplate, name);
            // Example: target path C:\Data with one item a.gdb proposes C:\Data\a.gdb; with
            // several items it proposes C:\Data itself.
            string path = multiple ? targetPath : Path.Combine(targetPath, name);
            var newPath = new NewPathViewModel
            {
                Label = title,
                Path = path,
                IsReadOnly = false
            };
            // No subscriber, or a null or empty answer, cancels the copy.
            string result = _requestPath?.Invoke(newPath);
            if (string.IsNullOrEmpty(result)) return;
            // An edited path replaces the destination: for one item its directory becomes the
            // target, and the new wrapper is used as paster if it is one, else the earlier paster
            // is kept.
            if (result != path)
            {
                targetWrapper = ItemWrapper.Create(multiple ? result : Path.GetDirectoryName(result));
                target = targetWrapper as ICatalogPaster ?? target;
            }
            // The refresh waits until the paste task has completed.
            await PerformOperation(Resources.Copy_Caption, tracker => target.Paste(sources, targetWrapper, tracker));
            await _vm.RefreshAsync();
        }

        private async Task PerformOperation(string text, Func<ICancelTracker, Task> operation)
        {
            // Without a handler the paste runs directly and Paste receives a null tracker, so no
            // cancellation is offered.
            if (_longOperationHandler is null)
            {
                await operation(null);
            }
            else
            {
                var op = new Operation
                {
                    Name = text,
                    Action = operation
                };
                await _longOperationHandler.RunLongOperation(op);
            }
        }
    }
}
