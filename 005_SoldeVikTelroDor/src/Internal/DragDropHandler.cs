using ArcGIS.Desktop.Framework.DragDrop;
using System;
using SoldeVik.TelroDor.ArcGISPro.SmartCatalog;
using System.Linq;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using Log4NetLogger;
using System.IO;
using SoldeVik.TelroDor.Tools.Statistics;
using System.Windows;
using SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;
using SoldeVik.TelroDor.Core;
using GongSolutions.Wpf.DragDrop;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DragDropHandler : IDragSource, IDropTarget
    {
        private readonly CatalogPanelViewModel _vm;
        private readonly ILongOperationHandler _longOperationHandler;
        private RequestPath _requestPath;

        public event RequestPath PathRequested
        {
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

        public void StartDrag(DragInfo info)
        {
            try
            {
                IEnumerable data = info.SourceItems;
                if (data is null) return;
                var wrappers = data.OfType<ItemViewModel>().Where(vm => vm.CanDrag).Select(vm => vm.Wrapper).ToArray();
                if (wrappers.Length == 0) return;
                info.Data = wrappers;
                info.Effects = DragDropEffects.Copy;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, "");
            }
        }

        private static DragSourceType GetDragSourceType(DropInfo info)
        {
            var source = info.DragInfo;
            IEnumerable data = source is null ? null : source.SourceCollection;
            if (ReferenceEquals(info.TargetCollection, data)) return DragSourceType.CurrentPanel;
            if (data?.OfType<ItemViewModel>().Any() == true) return DragSourceType.OtherPanel;
            return DragSourceType.Outside;
        }

        public void OnDragOver(DropInfo info)
        {
            try
            {
                var wrappers = info.Data as ItemWrapper[];
                if (wrappers is null || wrappers.Length == 0) return;
                if (GetDragSourceType(info) == DragSourceType.CurrentPanel)
                {
                    if (info.TargetItem is not ItemViewModel vm) return;
                    var targetWrapper = vm.Wrapper;
                    var target = targetWrapper as ICatalogPaster ?? _vm.RootWrapper as GdbProjectItemWrapper;
                    if (target is null) return;
                    if (!wrappers.CanPaste(target, targetWrapper)) return;
                    info.Effects = DragDropEffects.Copy;
                    info.DropTargetAdorner = DropTargetAdorners.Highlight;
                }
                else
                {
                    info.Effects = DragDropEffects.Copy;
                    if (info.TargetItem is not ItemViewModel vm) return;
                    var targetWrapper = vm.Wrapper;
                    var target = targetWrapper as ICatalogPaster ?? _vm.RootWrapper as GdbProjectItemWrapper;
                    if (target is null) return;
                    if (wrappers.CanPaste(target, targetWrapper))
                    {
                        info.DropTargetAdorner = DropTargetAdorners.Highlight;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex, "");
            }
        }

        public async void OnDrop(DropInfo info)
        {
            try
            {
                var wrappers = info.Data as ItemWrapper[];
                if (wrappers is null || wrappers.Length == 0) return;
                var root = _vm.RootWrapper;
                var dragSourceType = GetDragSourceType(info);
                Statistics.TrackPropertyValue("DropFrom", StatisticsPropertyType.DropFrom, dragSourceType);
                if (dragSourceType == DragSourceType.CurrentPanel)
                {
                    if (info.TargetItem is not ItemViewModel vm) return;
                    var targetWrapper = vm.Wrapper;
                    var targetParent = targetWrapper as ICatalogPaster ?? root as GdbProjectItemWrapper;
                    await DoCopy(wrappers, targetParent, targetWrapper);
                }
                else
                {
                    var target = info.TargetItem is ItemViewModel vm2 ? vm2.Wrapper : root;
                    var targetParent = target as ICatalogPaster;
                    if (targetParent is null)
                    {
                        targetParent = target.ParentWrapper as ICatalogPaster;
                        if (target.AbsolutePath != @"\") target = root;
                    }
                    await DoCopy(wrappers, targetParent, target);
                }
            }
            catch (Exception ex)
            {
                MessageHelper.ShowError(Resources.DropFailed, ex);
            }
            finally
            {
                Statistics.RecordEnd("DropFrom", false);
            }
        }

        private async Task DoCopy(ItemWrapper[] sources, ICatalogPaster target, ItemWrapper targetWrapper)
        {
            if (target is null) return;
            if (!sources.CanPaste(target, targetWrapper))
            {
                MessageHelper.ShowError(Resources.CannotPasteHere, null);
                return;
            }
            await Copy(sources, target, targetWrapper);
        }

        private async Task Copy(ItemWrapper[] sources, ICatalogPaster target, ItemWrapper targetWrapper)
        {
            int count = sources.Length;
            string targetPath = targetWrapper.FullPath;
            bool multiple = count > 1;
            string name = sources[0].Name;
            string title = multiple ? string.Format(Resources.CopyItems, (object)count) : string.Format(Resources.CopyItem, name);
            string path = multiple ? targetPath : Path.Combine(targetPath, name);
            var newPath = new NewPathViewModel
            {
                Title = title,
                Path = path,
                IsPathEditable = true
            };
            string result = _requestPath?.Invoke(newPath);
            if (string.IsNullOrEmpty(result)) return;
            await PerformOperation(Resources.CopyingItems, tracker => sources.PasteAsync(target, targetWrapper, tracker));
            await _vm.RefreshAsync();
        }

        private async Task PerformOperation(string text, Func<ICancelTracker, Task> operation)
        {
            if (_longOperationHandler is null)
            {
                await operation(null);
            }
            else
            {
                var op = new Operation
                {
                    Text = text,
                    Action = operation
                };
                await _longOperationHandler.PerformOperation(op);
            }
        }
    }
}
