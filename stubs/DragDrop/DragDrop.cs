// Stand-in for the gong drag-and-drop library: attached properties that start drags from an element and hand drops on it to a handler.
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace GongSolutions.Wpf.DragDrop
{
    public static class DragDrop
    {
        private const string Format = "GongSolutions.Wpf.DragDrop";

        public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached(
            "IsDragSource", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDragSourceChanged));

        public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached(
            "IsDropTarget", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDropTargetChanged));

        public static readonly DependencyProperty DragHandlerProperty = DependencyProperty.RegisterAttached(
            "DragHandler", typeof(IDragSource), typeof(DragDrop));

        public static readonly DependencyProperty DropHandlerProperty = DependencyProperty.RegisterAttached(
            "DropHandler", typeof(IDropTarget), typeof(DragDrop));

        private static Point? dragStart;
        private static DragInfo currentDrag;

        public static void SetIsDragSource(UIElement element, bool value) => element.SetValue(IsDragSourceProperty, value);
        public static bool GetIsDragSource(UIElement element) => (bool)element.GetValue(IsDragSourceProperty);
        public static void SetIsDropTarget(UIElement element, bool value) => element.SetValue(IsDropTargetProperty, value);
        public static bool GetIsDropTarget(UIElement element) => (bool)element.GetValue(IsDropTargetProperty);
        public static void SetDragHandler(UIElement element, IDragSource value) => element.SetValue(DragHandlerProperty, value);
        public static IDragSource GetDragHandler(UIElement element) => (IDragSource)element.GetValue(DragHandlerProperty);
        public static void SetDropHandler(UIElement element, IDropTarget value) => element.SetValue(DropHandlerProperty, value);
        public static IDropTarget GetDropHandler(UIElement element) => (IDropTarget)element.GetValue(DropHandlerProperty);

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not UIElement element)
                return;
            element.PreviewMouseLeftButtonDown -= OnMouseDown;
            element.PreviewMouseMove -= OnMouseMove;
            if ((bool)e.NewValue)
            {
                element.PreviewMouseLeftButtonDown += OnMouseDown;
                element.PreviewMouseMove += OnMouseMove;
            }
        }

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not UIElement element)
                return;
            element.AllowDrop = (bool)e.NewValue;
            element.DragEnter -= OnDragEnter;
            element.DragOver -= OnDragOver;
            element.DragLeave -= OnDragLeave;
            element.Drop -= OnDrop;
            if ((bool)e.NewValue)
            {
                element.DragEnter += OnDragEnter;
                element.DragOver += OnDragOver;
                element.DragLeave += OnDragLeave;
                element.Drop += OnDrop;
            }
        }

        private static void OnMouseDown(object sender, MouseButtonEventArgs e) => dragStart = e.GetPosition((IInputElement)sender);

        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            var element = (UIElement)sender;
            if (dragStart is not Point start || e.LeftButton != MouseButtonState.Pressed)
                return;
            Vector moved = e.GetPosition(element) - start;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            dragStart = null;
            IDragSource handler = GetDragHandler(element);
            object item = ItemAt(e.OriginalSource as DependencyObject);
            var info = new DragInfo
            {
                MouseButton = MouseButton.Left, SourceItem = item, SourceHandler = handler, SourceCollection = (element as System.Windows.Controls.ItemsControl)?.Items,
                SourceItems = (element as System.Windows.Controls.Primitives.MultiSelector)?.SelectedItems ?? (element as System.Windows.Controls.ListBox)?.SelectedItems ?? new[] { item },
            };
            if (handler == null || !handler.CanStartDrag(info))
                return;
            try
            {
                handler.StartDrag(info);
                if (info.Data == null)
                    return;
                currentDrag = info;
                DragDropEffects result = System.Windows.DragDrop.DoDragDrop(element, new DataObject(Format, info.Data), info.Effects);
                if (result == DragDropEffects.None)
                    handler.DragCancelled();
                handler.DragDropOperationFinished(result, info);
            }
            catch (Exception ex) when (handler.TryCatchOccurredException(ex))
            {
            }
            finally
            {
                currentDrag = null;
            }
        }

        private static DropInfo CreateDropInfo(object sender, DragEventArgs e)
        {
            var source = e.OriginalSource as DependencyObject;
            var container = ContainerOf(source);
            var position = RelativeInsertPosition.None;
            if (container != null)
            {
                double y = e.GetPosition(container).Y, height = container.ActualHeight;
                position = y < height / 4 ? RelativeInsertPosition.BeforeTargetItem
                    : y > height * 3 / 4 ? RelativeInsertPosition.AfterTargetItem
                    : RelativeInsertPosition.TargetItemCenter | (y < height / 2 ? RelativeInsertPosition.BeforeTargetItem : RelativeInsertPosition.AfterTargetItem);
            }
            return new DropInfo
            {
                Data = e.Data.GetDataPresent(Format) ? e.Data.GetData(Format) : e.Data,
                TargetItem = container?.DataContext,
                InsertPosition = position,
                DragInfo = currentDrag,
                TargetCollection = (sender as System.Windows.Controls.ItemsControl)?.Items,
            };
        }

        private static void Handle(object sender, DragEventArgs e, Action<IDropTarget, DropInfo> call)
        {
            IDropTarget handler = GetDropHandler((UIElement)sender);
            if (handler == null)
                return;
            DropInfo info = CreateDropInfo(sender, e);
            call(handler, info);
            e.Effects = info.Effects;
            e.Handled = true;
        }

        private static void OnDragEnter(object sender, DragEventArgs e) => Handle(sender, e, (h, i) => { h.DragEnter(i); h.DragOver(i); });
        private static void OnDragOver(object sender, DragEventArgs e) => Handle(sender, e, (h, i) => h.DragOver(i));
        private static void OnDragLeave(object sender, DragEventArgs e) => Handle(sender, e, (h, i) => h.DragLeave(i));

        private static void OnDrop(object sender, DragEventArgs e) => Handle(sender, e, (h, i) =>
        {
            h.Drop(i);
            if (currentDrag?.SourceHandler is { } source)
                source.Dropped(i);
        });

        private static FrameworkElement ContainerOf(DependencyObject element)
        {
            for (; element != null; element = element is Visual ? VisualTreeHelper.GetParent(element) : null)
            {
                if (element is System.Windows.Controls.Primitives.Selector || element is System.Windows.Controls.ItemsControl)
                    return null;
                if (element is FrameworkElement fe && (fe is System.Windows.Controls.ListBoxItem || fe is System.Windows.Controls.DataGridRow
                    || fe is System.Windows.Controls.TreeViewItem || fe is System.Windows.Controls.ContentPresenter && fe.TemplatedParent == null))
                    return fe;
            }
            return null;
        }

        private static object ItemAt(DependencyObject element) => ContainerOf(element)?.DataContext;
    }
}
