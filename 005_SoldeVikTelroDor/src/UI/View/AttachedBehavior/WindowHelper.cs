/*
 * Attached properties for windows: Title, which rewrites a Window's title with a timestamp
 * whenever it changes, and Header, which only stores a framework element and has no change
 * callback.
 */
using System;
using System.Windows;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    public static class WindowHelper
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.RegisterAttached("Title", typeof(string), typeof(WindowHelper), new PropertyMetadata(OnTitleChanged));
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.RegisterAttached("Header", typeof(FrameworkElement), typeof(WindowHelper), new PropertyMetadata(null));

        [AttachedPropertyBrowsableForType(typeof(Window))]
        public static string GetTitle(DependencyObject obj)
        {
            return (string)obj.GetValue(TitleProperty);
        }

        public static void SetTitle(DependencyObject obj, string value)
        {
            obj.SetValue(TitleProperty, value);
        }

        private static void OnTitleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is not Window window)
                return;

            // E.g. "Setup" becomes "Setup - " followed by DateTime.Now formatted in the current
            // culture; on a non-window object the value is stored but no title changes.
            window.Title = string.Format("{0} - {1}", args.NewValue, DateTime.Now);
        }

        [AttachedPropertyBrowsableForType(typeof(Window))]
        public static FrameworkElement GetHeader(DependencyObject obj)
        {
            return (FrameworkElement)obj.GetValue(HeaderProperty);
        }

        public static void SetHeader(DependencyObject obj, FrameworkElement value)
        {
            obj.SetValue(HeaderProperty, value);
        }
    }
}
