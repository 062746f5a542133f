/*
 * Code-behind for a Metro-styled customization window with a tool list, a search box and a
 * properties grid. On load it moves focus to the search box and records an Open statistic. Editor
 * buttons inside grid rows use GetCustomEditorEnvironment to get the bound PropertyNode and an
 * owner handle. They then open a WinForms dialog or an async resolver and write any accepted
 * result back with SetValue. Closing the window saves the CustomizeViewModel before the base close
 * logic runs. The window also supplies a screenshot descriptor that stacks the title border above
 * the properties scroller.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Drawing;
using SoldeVik.TelroDor.Internal;
using Color = System.Drawing.Color;
using Cursors = System.Windows.Input.Cursors;
using MessageBox = System.Windows.MessageBox;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Point = System.Windows.Point;
using Control = System.Windows.Controls.Control;
using ComboBox = System.Windows.Controls.ComboBox;
using IWin32Window = System.Windows.Forms.IWin32Window;
using System.Windows.Forms;
using System.Collections.Generic;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.UI.Service.Customize;
using SoldeVik.TelroDor.UI.View.Screenshot;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.UI.ViewModels;
using Orientation = System.Windows.Controls.Orientation;
using SoldeVik.TelroDor.UI.Service;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Core.Customization_old;
using DataGrid = System.Windows.Controls.DataGrid;
using DataGridCell = System.Windows.Controls.DataGridCell;

namespace SoldeVik.TelroDor.UI.View
{
    public partial class CustomizeDialog: MetroWindow, IScreenshotSource
    {
        public CustomizeDialog()
        {
            InitializeComponent();
            Loaded += (sender, args) =>
            {
                // The focus call is queued at Input priority, so it runs after dispatcher work
                // already pending at higher priorities rather than inside the Loaded handler
                // itself.
                Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => searchTextBox.Focus()));
                StatisticsManager.IncreaseValue(ToolCustomizer.CustomizeToolName, StatisticsPropertyType.Open);
            };
        }

        /// <summary>
        /// Redirects wheel scrolling from the properties grid to the ScrollViewer that FindParent
        /// returns for it. If no element is under the pointer or no ScrollViewer is found, the
        /// event is left untouched and the grid scrolls normally.
        /// </summary>
        private void propertiesGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (sender is not DataGrid dataGrid)
                return;

            if (e.MouseDevice.DirectlyOver is not {} directlyOverView)
                return;

            var scrollViewer = AttachedBehavior.VisualTreeHelpers.FindParent<ScrollViewer>(dataGrid);
            
            if (scrollViewer == null)
                return;

            // Marking the preview event handled keeps the grid from consuming the wheel delta
            // itself, so the delta is applied once, by the outer scroll viewer.
            e.Handled = true;

            // The copy carries the same device, timestamp and delta but is routed as the bubbling
            // MouseWheelEvent, which the ScrollViewer handles to scroll.
            var newEvent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };
            
            scrollViewer.RaiseEvent(newEvent);
        }

        private void toolsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first newly selected item is scrolled into view. A selection change that
            // adds nothing, such as clearing the selection, does nothing.
            if (e.AddedItems == null || e.AddedItems.Count == 0)
                return;

            if (e.AddedItems[0] is not {} item)
                return;

            ToolsList.ScrollIntoView(item);
        }
        
        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command is marked handled even when it does not close. Close runs OnClosed,
            // which saves the view model.
            e.Handled = true;
            if (DataContext is CustomizeViewModel)
            {
                Close();
            }
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Close is always enabled.
            e.CanExecute = true;
            e.Handled = true;
        }

        private async void selectColorButton_Click(object sender, RoutedEventArgs e)
        {
            if (GetCustomEditorEnvironment(sender) is not {} customEditorEnvironment)
                return;

            if (customEditorEnvironment.PropertyNode is not {} propertyNode)
                return;

            // Unboxing cast: a value that is not a System.Drawing.Color throws here.
            var color = (Color)propertyNode.GetValue();

            var colorDlg = new ColorDialog { Color = color };

            // The dialog is modal to this window through the native owner handle. Any result other
            // than OK leaves the property unchanged.
            if (colorDlg.ShowDialog(customEditorEnvironment.Win32Window) != System.Windows.Forms.DialogResult.OK) 
                return;

            propertyNode.SetValue(colorDlg.Color);
        }

        private void selectSmartAddDataFiltersButton_Click(object sender, RoutedEventArgs e)
        {
            if (GetCustomEditorEnvironment(sender) is not {} customEditorEnvironment)
                return;

            if (customEditorEnvironment.PropertyNode is not {} propertyNode)
                return;

            var getValue = ((IDictionary<string, IList<string>>)propertyNode.GetValue()).ToDictionary(keyValue => keyValue.Key, keyValue => keyValue.Value);
        }

        private void selectDirectoryButton_Click(object sender, RoutedEventArgs e)
        {
            if (GetCustomEditorEnvironment(sender) is not { } customEditorEnvironment)
                return;

            if (customEditorEnvironment.PropertyNode is not { } propertyNode)
                return;

            var folderBrowserDlg = new FolderBrowserDialog();
            // A non-string value yields null, and null or empty keeps the dialog's own default
            // path.
            var @default = propertyNode.GetValue() as string;

            if (!string.IsNullOrEmpty(@default))
                folderBrowserDlg.SelectedPath = @default;

            if (folderBrowserDlg.ShowDialog(customEditorEnvironment.Win32Window) != System.Windows.Forms.DialogResult.OK)
                return;
            
            propertyNode.SetValue(folderBrowserDlg.SelectedPath);
        }

        private void openFolderButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens Explorer on the folder containing this assembly's file.
            var xToolsFolder = System.IO.Path.GetDirectoryName(typeof(CustomizeDialog).Assembly.Location);
            Process.Start(new ProcessStartInfo("explorer", xToolsFolder));
        }

        private void showMetadataTemplateCustomizerButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private async void selectSpatialReferenceButton_Click(object sender, RoutedEventArgs e)
        {
            if (GetCustomEditorEnvironment(sender) is not {} customEditorEnvironment)
                return;

            if (customEditorEnvironment.PropertyNode is not {} propertyNode)
                return;

            // Only ISpatialReference values are edited, and a null value also returns here.
            if (propertyNode.GetValue() is not ISpatialReference spatialReference)
                return;

            var preSelectedSpatialReferences = await new HostSpatialReferenceResolver().ResolveAsync(
                 spatialReference);

            // A null result means nothing was chosen, so the current value stays.
            if (preSelectedSpatialReferences == null)
                return;

            propertyNode.SetValue(preSelectedSpatialReferences);
        }

        private void propertiesGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing a cell starts editing at once and passes focus to the cell's first Control,
            // so a single focus gesture begins an edit.
            if (e.OriginalSource is not DataGridCell cell)
                return;

            // BeginEdit failures are swallowed so the focus handling below still runs.
            try
            {
                ((DataGrid) sender).BeginEdit(e);
            }
            catch
            {
                // ignored
            }

            if (VisualTreeUtils.GetVisualChild<Control>(cell) is not { } control)
                return;

            control.Focus();

            if (control is ComboBox comboBox)
            {
                // Combo boxes open their list immediately, so a value can be picked without a
                // second click.
                comboBox.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Scans direct visual children in order. A child that is not a Control is searched through
        /// with GetVisualChild. Returns the first Control that is itself Visible, or null if none
        /// is. For example, with children [Border(hidden TextBox), Button], the Border's TextBox
        /// fails the visibility check and the Button is returned.
        /// </summary>
        private static Control? GetFirstVisibleControl(DependencyObject obj)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); ++i)
            {
                var child = VisualTreeHelper.GetChild(obj, i);

                if (child == null)
                    continue;

                var control = child as Control;

                if (control == null)
                {
                    control = VisualTreeUtils.GetVisualChild<Control>(child);
                }

                if (control == null)
                    continue;

                if (control.Visibility == Visibility.Visible)
                    return control;
            }

            return null;
        }

        /// <summary>
        /// Pairs the dialog owner handle with the PropertyNode that an editor button writes back
        /// to.
        /// </summary>
        private sealed class CustomEditorEnvironment
        {
            public IWin32Window Win32Window { get; set; }
            public PropertyNode? PropertyNode { get; set; }
        }

        private static CustomEditorEnvironment? GetCustomEditorEnvironment(object showEditorSender)
        {
            // Returns null unless the sender is a FrameworkElement whose DataContext is a
            // PropertyNode, which makes the button handlers exit without acting.
            if (showEditorSender is not FrameworkElement frameworkElement)
                return null;

            if (frameworkElement.DataContext  is not PropertyNode propertyNode)
                return null;

            if (new WindowInteropHelper(Window.GetWindow(frameworkElement)) is not {} windowInteropHelper)
                return null;
            
            // NativeWindow wraps the WPF window's HWND so WinForms dialogs accept it as an
            // IWin32Window owner.
            var win32Window = new NativeWindow();
            win32Window.AssignHandle(windowInteropHelper.Handle);
            return new CustomEditorEnvironment {Win32Window = win32Window, PropertyNode = propertyNode};
        }

        protected override void OnClosed(EventArgs e)
        {
            // Save runs in try so that base.OnClosed, and with it Closed handlers, still runs if
            // saving throws. The exception still propagates afterwards.
            try
            {
                if (DataContext is CustomizeViewModel customizeViewModel)
                    customizeViewModel.Save();
            }
            finally
            {
                base.OnClosed(e);
            }
        }

        /// <summary>
        /// No single element is captured. ScreenshotDescriptor describes the screenshot instead.
        /// </summary>
        public FrameworkElement? ScreenshotElement => null;

        public XtScreenshotDescriptor ScreenshotDescriptor
        {
            get
            {
                // A new group is built on each read. Background is read through a getter, so the
                // window's current brush is used when the group asks for it.
                var xtElementScreenshotDescriptorsGroup = new XtElementScreenshotDescriptorsGroup(Orientation.Vertical);
                xtElementScreenshotDescriptorsGroup.BackgroundGetter = () => Background;
                xtElementScreenshotDescriptorsGroup.Elements.AddRange(new[]
                {
                    new XtElementScreenshotDescriptor(toolTitleBorder), new XtElementScreenshotDescriptor(propertiesScroller)
                });
                return xtElementScreenshotDescriptorsGroup;
            }
        }
    }
}
