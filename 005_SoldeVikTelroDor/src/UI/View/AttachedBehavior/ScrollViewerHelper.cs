/*
 * Exposes a writable attached VerticalOffset that scrolls a ScrollViewer to the new value whenever
 * it changes, giving bindings or animations a way to drive the read-only
 * ScrollViewer.VerticalOffset.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    public class ScrollViewerHelper
    {
        public static DependencyProperty VerticalOffsetProperty = DependencyProperty.RegisterAttached(
            "VerticalOffset",
            typeof(double),
            typeof(ScrollViewerHelper),
            new UIPropertyMetadata(0.0, OnVerticalOffsetChanged));

        public static void SetVerticalOffset(FrameworkElement target, double value)
        {
            target.SetValue(VerticalOffsetProperty, value);
        }

        public static double GetVerticalOffset(FrameworkElement target)
        {
            return (double)target.GetValue(VerticalOffsetProperty);
        }

        /// <summary>
        /// Runs only on an actual value change, so setting the same value again, or the default 0.0
        /// at first, does not scroll; element types other than ScrollViewer are ignored.
        /// </summary>
        private static void OnVerticalOffsetChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            if (target is not ScrollViewer scrollViewer)
            {
                return;
            }

            scrollViewer.ScrollToVerticalOffset((double)e.NewValue);
        }
    }
}
