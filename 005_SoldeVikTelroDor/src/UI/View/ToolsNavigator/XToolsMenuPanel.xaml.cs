/*
 * Supplies WPF converters, caches and a template selector for a tools menu panel, plus the panel's
 * keyboard handling. The two converters turn a string key and an optional int size into an image:
 * one looks it up in a resource dictionary loaded once per size, the other builds a bitmap and
 * caches it per size and key. The template selector picks a DataTemplate resource by the item's
 * exact runtime type. The panel sends typing to its filter box and passes Up/Down from that box to
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using ArcGIS.Desktop.Framework;

using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.View.ToolsNavigator
{
    /// <summary>
    /// Passes non-string values through unchanged. The size comes from the converter parameter only
    /// when it is a boxed int; a plain-text ConverterParameter in XAML arrives as a string, so the
    /// size falls back to 32.
    /// </summary>
    public sealed class ResourceKeyToIconConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var key = value as string;
            if (key == null) return value;
            int size = parameter is int ? (int)parameter : 32;
            return IconManager.GetIcon(key, size);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
    }
    public static class IconManager
    {
        /// <summary>
        /// Holds one loaded dictionary per pixel size, so each size's dictionary is loaded once and
        /// shared by every key.
        /// </summary>
        private static readonly Dictionary<int, ResourceDictionary> cachedIconRDsBySize = new Dictionary<int, ResourceDictionary>();
        private static readonly string iconFilePattern = FrameworkApplication.ApplicationTheme == ApplicationTheme.Default ? "" : "";


        public static object GetIcon(string key, int size)
        {
            if (string.IsNullOrWhiteSpace(key)) return null;

            // If loading fails, nothing is cached and rd stays null, so this call returns null and
            // the next call for that size tries to load again.
            if (!cachedIconRDsBySize.TryGetValue(size, out var rd))
            {
                try
                {
                    var iconFilePath = "" + iconFilePattern + "" + size + "";
                    rd = new ResourceDictionary
                    {
                        Source = new Uri(iconFilePath, UriKind.RelativeOrAbsolute)
                    };
                    cachedIconRDsBySize[size] = rd;
                }
                catch (Exception ex) { System.Diagnostics.Debug.WriteLine(ex.Message); }
               
            }
            // The ResourceDictionary indexer gives null for a key it does not hold, so a missing
            // icon yields null rather than an exception.
            return rd?[key];
        }
    }
    /// <summary>
    /// Same key, parameter and default-size rules as the vector converter, but the result is a
    /// bitmap.
    /// </summary>
    public sealed class ResourceKeyToRasterIconConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var key = value as string;
            if (key == null) return value;
            int size = parameter is int ? (int)parameter : 32;
            return ImageManager.GetBitmap(key, size);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
    }
    public static class ImageManager
    {
        /// <summary>
        /// Empties every size bucket, so later requests build their bitmaps again.
        /// </summary>
        public static void ClearCache()
        {
            cachedIconsBySize.Clear();
        }

        private static readonly Dictionary<int, Dictionary<string, System.Windows.Media.Imaging.BitmapSource>> cachedIconsBySize
            = new Dictionary<int, Dictionary<string, System.Windows.Media.Imaging.BitmapSource>>();

        /// <summary>
        /// Looks up the size bucket first and then the key, so each key and size pair is built at
        /// most once until ClearCache. Because a failed load returns null and is stored, it is also
        /// not retried.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapSource GetBitmap(string key, int size)
        {
            if (string.IsNullOrWhiteSpace(key)) return null;

            // get or create the per-size bucket
            if (!cachedIconsBySize.TryGetValue(size, out var cache))
                cachedIconsBySize[size] = cache = new Dictionary<string, System.Windows.Media.Imaging.BitmapSource>();

            // return cached icon if present
            if (cache.TryGetValue(key, out var cached))
                return cached;

            // create and cache
            cache[key] = cached = GetIcon(key, size);
            return cached;
        }

        /// <summary>
        /// The URI is the key with the size's digits appended; key K and size 16 give K16. A string
        /// that is not an absolute URI makes the constructor throw, and the catch turns that into
        /// null.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapSource GetIcon(string keyPath, int size)
        {
            try
            {
                var bitmap = new System.Windows.Media.Imaging.BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = new Uri(keyPath + size);
                bitmap.EndInit();
                return bitmap;
            }
            catch { return null; }
        }
    }
    public class TypeToStringDictionary : Dictionary<Type, string> { }

    /// <summary>
    /// Map keys are compared with item.GetType(), so only exact types match and base classes or
    /// interfaces in the map are not used for derived items.
    /// </summary>
    public sealed class ItemTypeTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        public ItemTypeTemplateSelector()
        {
            Map = new TypeToStringDictionary();
        }

        public TypeToStringDictionary Map { get; set; }
        public string Test { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is null) return base.SelectTemplate(item, container);

            string key;

            try
            {
                // A container that is not a FrameworkElement, or a key that FindResource cannot
                // resolve, throws. The exception is logged and the default selection is used.
                var fe = (FrameworkElement)container;
                if (Map.TryGetValue(item.GetType(), out key))
                {
                    var dt = (DataTemplate)fe.FindResource(key);
                    if (dt != null) return dt;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex, $"ItemTypeTemplateSelector: Error selecting template for item type {item.GetType()}");
            }

            return base.SelectTemplate(item, container);
        }

    }
    public partial class XToolsMenuPanel : UserControl
    {
        public XToolsMenuPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handlers are attached here because FilterTextBox exists only after
        /// InitializeComponent has run.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            FilterTextBox.KeyDown += OnTextBoxKeyDown;
            PreviewKeyDown += OnPreviewKeyDown;
            KeyDown += OnKeyDown;
        }
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
           var eventArgs = new KeyEventArgs(e.KeyboardDevice, PresentationSource.FromVisual(FilterTextBox), 0, e.Key) { RoutedEvent = Keyboard.KeyDownEvent };
           eventArgs.Source = this;
        }
        /// <summary>
        /// Handled in the tunnelling phase, so it runs before the focused child sees the key.
        /// Digits, letters or Backspace move focus to the filter box, so typing anywhere in the
        /// panel goes to the filter.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key >= Key.D0 && e.Key <= Key.D9)
                || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
                || (e.Key >= Key.A && e.Key <= Key.Z)
                || e.Key == Key.Back)
            {
                FilterTextBox.Focus();
            }
        }
        /// <summary>
        /// Up and Down are marked handled here and raised again as a new KeyDown on ListBox. This
        /// lets the list's own selection movement run while focus stays in the filter box.
        /// </summary>
        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                var eventArgs = new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, e.Key) { RoutedEvent = UIElement.KeyDownEvent };
                e.Handled = true;
                ListBox.RaiseEvent(eventArgs);
            }
        }
    }
}
