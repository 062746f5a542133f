/*
 * Provides WPF UI plumbing for the add-in. The attached ScrollToBottom property gives a
 * ScrollViewer a command to run when the user scrolls near the end. UIRuntime is an abstract host
 * for prompts and dialogs. A subclass sets the static Instance, the resolver and the colour-picker
 * properties, and implements the abstract members. The base class supplies Microsoft.Win32 file
 * dialogs and do-nothing defaults.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using MessageBox = System.Windows.Forms.MessageBox;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.UI.ViewModels;
using System.Windows.Input;
using System.IO;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.View;
using Microsoft.Win32;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

namespace SoldeVik.TelroDor.UI
{
    /// <summary>
    /// Hooking happens in two stages: setting the property only subscribes to Loaded, and the
    /// scroll listener is added once the viewer has loaded.
    /// </summary>
    public static class ScrollHelper
    {
        public static readonly DependencyProperty ScrollToBottomProperty =
            DependencyProperty.RegisterAttached("ScrollToBottom", typeof(ICommand), typeof(ScrollHelper),
                new PropertyMetadata(null, OnScrollToBottomChanged));
        public static System.Windows.Input.ICommand GetScrollToBottom(System.Windows.DependencyObject ob)
        {
            return (System.Windows.Input.ICommand)ob.GetValue(ScrollHelper.ScrollToBottomProperty);
        }
        public static void SetScrollToBottom(System.Windows.DependencyObject ob, System.Windows.Input.ICommand value)
        {
            ob.SetValue(ScrollHelper.ScrollToBottomProperty, value);
        }

        private static void OnScrollToBottomChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            // Only ScrollViewer targets are hooked; on any other element the value is stored but
            // has no effect.
            if (a is ScrollViewer sv)
            {
                sv.Loaded += OnLoaded;
            }
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            var sv = sender as ScrollViewer;
            // Removing the Loaded handler stops a later Loaded event from adding ScrollChanged a
            // second time.
            sv.Loaded -= OnLoaded;
            sv.Unloaded += OnUnloaded;
            sv.ScrollChanged += OnScrollChanged;
        }

        private static void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var sv = (ScrollViewer)sender;
            // Content that fits without scrolling has a ScrollableHeight of 0, so it never
            // triggers the command.
            if (sv.ScrollableHeight > 0)
            {
                // The command fires within 50 units of the bottom, but not at offset 0. With a
                // ScrollableHeight of 300, an offset of 260 fires it (260 >= 250) and 240 does
                // not. Each further scroll event inside that band fires it again, so repeats are
                // left to the command's CanExecute.
                if (sv.VerticalOffset > 0 && sv.VerticalOffset >= (sv.ScrollableHeight - 50))
                {
                    var command = GetScrollToBottom(sender as ScrollViewer);
                    if (command != null && command.CanExecute(null)) {
                        command.Execute(null);
                    }
                }
            }
        }

        private static void OnUnloaded(object sender, RoutedEventArgs e)
        {
        }
    }


    /// <summary>
    /// Callers reach the host through Instance, which stays null until a subclass assigns it.
    /// </summary>
    public abstract class UIRuntime
    {
        public static UIRuntime Instance { get; protected set; }

        public abstract bool IsBusy { get; set; }

        public abstract void CheckUpdateInfo();

        public abstract bool? ConfirmAction(string message, string caption, bool cancellable = false);

        public abstract void ShowInfo(string message, string caption);

        public abstract void ShowWarning(string message, string caption);

        public abstract void ShowError(string message, string caption);

        public abstract Task RunWithProgressDialog(string message, string cancelMessage, Func<ICancelTracker, Task> action);


        public ISpatialReferenceResolver SpatialReferenceSelector { get; protected set; }

        public IColorPicker ColorEditor { get; protected set; }

        /// <summary>
        /// Returns the chosen paths, or null when the dialog is cancelled or closed, so callers
        /// test for null rather than an empty array.
        /// </summary>
        public virtual string[] ShowOpenFileDialog(string title, string filter, bool multiselect)
        {
            var openFileDialog = new OpenFileDialog()
            {
                Title = title,
                Filter = filter,
                Multiselect = multiselect,
                DereferenceLinks = true // Resolve links to the actual target file
            };
            bool? result = openFileDialog.ShowDialog();
            if (result != true)
                return null;

            return openFileDialog.FileNames;
        }
        public virtual Task ShowAddFolderConnectionDialog()
        {
            return FileExplorerHelper.PinShortCutAsync();
        }
        /// <summary>
        /// A null filter falls back to all files. DefaultExt comes from the suggested name, so with
        /// report.csv a typed name without an extension gets .csv added. The file need not exist,
        /// but its folder must; returns null on cancel.
        /// </summary>
        public virtual string ShowSaveFileDialog(string title, string filter, string fileName)
        {
            var saveFileDialog = new SaveFileDialog()
            {
                Title = title,
                Filter = filter ?? $"All files (*.*)|*.*", 
                CheckFileExists = false,
                CheckPathExists = true,
                DereferenceLinks = false,
                ValidateNames = true,
                AddExtension = true,
                FileName = fileName,
                DefaultExt = Path.GetExtension(fileName)
            };
            bool? result = saveFileDialog.ShowDialog();
            if (result != true)
                return null;

            return saveFileDialog.FileName;
        }
        /// <summary>
        /// The defaults here return null or false or do nothing, so table and map view windows stay
        /// unavailable unless a subclass overrides them.
        /// </summary>
        public virtual string ShowSelectFolderDialog(string title)
        {
            return null;
        }
        public virtual bool CanShowTableViewWindow(ItemWrapper item)
        {
            return false;
        }
        public virtual void ShowTableViewWindow(ItemWrapper item) { }
        public virtual bool CanShowMapViewWindow(ItemWrapper[] items)
        {
            return false;
        }
        public virtual void ShowMapViewWindow(ItemWrapper[] items) { }
        public virtual void SetDropHandler(UIElement target, object handler) { }
        public abstract object ShowRasterDataLoaderDialog();

        protected abstract void Initialize();
    }
}
