using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoldeVik.TelroDor.UI.Dialogs
{
    /// <summary>
    /// Gives a scroll viewer the element it scrolls: the wheel scrolls the viewer while that element
    /// is taller than the viewer, and passes on to the dialog when it fits.
    /// </summary>
    public static class ScrollBehavior
    {
        public static readonly DependencyProperty ChildrenProperty = DependencyProperty.RegisterAttached(
            "Children", typeof(Func<FrameworkElement>), typeof(ScrollBehavior), new PropertyMetadata(null, OnChildrenChanged));

        public static void SetChildren(ScrollViewer viewer, Func<FrameworkElement> children) => viewer.SetValue(ChildrenProperty, children);

        public static Func<FrameworkElement> GetChildren(ScrollViewer viewer) => (Func<FrameworkElement>)viewer.GetValue(ChildrenProperty);

        private static void OnChildrenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not ScrollViewer viewer)
                return;
            viewer.PreviewMouseWheel -= OnPreviewMouseWheel;
            if (e.NewValue != null)
                viewer.PreviewMouseWheel += OnPreviewMouseWheel;
        }

        private static void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var viewer = (ScrollViewer)sender;
            var child = GetChildren(viewer)?.Invoke();
            if (child == null || child.ActualHeight <= viewer.ViewportHeight)
                return;
            viewer.ScrollToVerticalOffset(viewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
