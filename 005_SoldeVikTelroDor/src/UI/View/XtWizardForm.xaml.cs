/*
 * Hosts a tool's wizard pages in a Metro window whose DataContext is a ToolViewModel. When the
 * DataContext changes, the window sets up a close-statistics helper for the tool and flags the
 * last page. Closing is refused while a Metro dialog is visible; otherwise the tool's execution is
 * cancelled. The left-panel toggle button and the view model's ShowLeftPanel property both lead to
 * UpdateWidthAccordingWithShowLeftPanel. That method resizes the window by the panel width while
 * ContentGrid's width is pinned, then restores ContentGrid's bindings.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.UI.View.Screenshot;
using SoldeVik.TelroDor.Internal;
using System.Linq;
using System.Windows.Input;
using Microsoft.Win32;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Interaction logic for XtWizardForm.xaml
    /// </summary>
    public partial class XtWizardForm : MetroWindow, IScreenshotSource
    {
        /// <summary>
        /// Exposed through WidthCorrection. The constructor sets it to -DialogLeftPanelWidth when
        /// the setting hides the panel, and OnClosing reassigns it.
        /// </summary>
        private double _widthCorrection;
        // Width of the left panel of the wizard dialogs
        private const double DialogLeftPanelWidth = 232;
        /// <summary>
        /// Read from the settings singleton on every access, so it reflects the current setting
        /// rather than the value at construction.
        /// </summary>
        private static bool ShowLeftPanel => XtSingleton<BehaviorSettings>.Instance.View.ShowLeftPanelInDialogs;
        /// <summary>
        /// Stays null until a DataContext with a tool arrives, hence the null-conditional call in
        /// Close_Executed.
        /// </summary>
        private WindowClosedByUserStatisticsHelper _closedByUserStatisticsHelper;

        public XtWizardForm()
        {
            // Set before InitializeComponent so that bindings created from XAML format with the
            // current culture.
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();

            this.MetroDialogOptions.ColorScheme = MetroDialogColorScheme.Accented;
            if (ShowLeftPanel == false)
            {
                _widthCorrection = -DialogLeftPanelWidth;
            }

            this.DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Load localized resources for a tool.
        /// </summary>
        public void LoadResources(string toolName)
        {
            Wizard.LoadResources(toolName);
        }

        #region Handle window reaction on user's closing

        /// <summary>
        /// A new helper replaces the old one for each ToolViewModel that yields a tool; a null or
        /// unrelated DataContext keeps the previous helper.
        /// </summary>
        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ToolViewModel newToolsModel = e.NewValue as ToolViewModel;
            var tool = newToolsModel?.GetTool();
            if (tool != null)
            {
                _closedByUserStatisticsHelper = new WindowClosedByUserStatisticsHelper(this, tool.Name, StatisticsPropertyType.DialogClosedByUser);
            }
        }

        protected override async void OnClosing(CancelEventArgs e)
        {
            // Runs the base handlers first, so a cancellation they make stops everything below.
            base.OnClosing(e);

            if (e.Cancel)
                return;

            // An open Metro dialog keeps the window open; the tool's execution is cancelled only
            // when the close goes ahead.
            var dialog = await DialogManager.GetCurrentDialogAsync<BaseMetroDialog>(this);
            if (dialog != null && dialog.IsVisible)
                e.Cancel = true;
            if(!e.Cancel)
                (DataContext as ToolViewModel)?.CancelToolExecution();

            _widthCorrection = ShowLeftPanel ? 0 : DialogLeftPanelWidth;
        }

        private void MetroWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ToolViewModel toolsModel = e.NewValue as ToolViewModel;

            // An empty page list leaves no page flagged as last.
            if(toolsModel != null && toolsModel.Pages.Count() > 0)
            {
                System.Linq.Enumerable.Last(toolsModel.Pages).IsLastPage = true;
            }
        }

        #endregion Handle window reaction on user's closing

        #region Handling of "Close" button

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A command already handled elsewhere neither clears statistics nor closes the window.
            if (e.Handled)
            {
                return;
            }

            _closedByUserStatisticsHelper?.ClearStatistics();
            this.Close();
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        #endregion Handling of "Close" button

        #region Handling of "Left panel Show/Hide" button

        private void showLeftPanelButton_Click(object sender, RoutedEventArgs e)
        {
            // Each click with a tool in the DataContext adds one ShowHideLeftPanel count. When
            // checked, the wizard is shown right away; when unchecked, only the width changes
            // here.
            var toggleButton = sender as ToggleButton;
            if (toggleButton == null)
            {
                return;
            }

            if (this.DataContext is ToolViewModel toolViewModel)
            {
                var tool = toolViewModel.GetTool();
                if (tool != null)
                {
                    StatisticsManager.IncreaseValue(tool.Name, StatisticsPropertyType.ShowHideLeftPanel);
                }
            }

            if (toggleButton.IsChecked == true)
            {
                Wizard.ShowLeftPanel();
            }
            this.UpdateWidthAccordingWithShowLeftPanel(toggleButton.IsChecked == true);
        }

        private void UpdateWidthAccordingWithShowLeftPanel(bool showLeftPanel)
        {
            // ContentGrid is pinned first so that the layout pass below does not reflow the
            // content into the new width. In a maximized or minimized window only the bindings are
            // restored. Example for showing: the width was 600 and is 700 after layout, so the
            // delta of 100 is under 232 and Width becomes 700 + 232 - 100 = 832, the old width
            // plus the panel. For hiding, Width becomes ActualWidth - 232.
            this.FreezeContentGridWidth();
            double preChangeWidth = this.ActualWidth;
            this.UpdateLayout();
            if (this.WindowState != WindowState.Normal)
            {
                this.UnfreezeContentGridWidth(showLeftPanel);
                return;
            }
            double correction = double.NaN;
            if (showLeftPanel == true)
            {
                var actualDeltaX = this.ActualWidth - preChangeWidth;
                if (actualDeltaX < DialogLeftPanelWidth)
                {
                    correction = this.ActualWidth + DialogLeftPanelWidth - actualDeltaX;
                }
            }
            else
            {// showLeftPanel == false
                correction = this.ActualWidth - DialogLeftPanelWidth;
            }
            if(!double.IsNaN(correction))
            {
                this.Width = correction;
            }
            this.UnfreezeContentGridWidth(showLeftPanel);
        }
        private void FreezeContentGridWidth()
        {
            // Clearing removes the bindings set by UnfreezeContentGridWidth, so the fixed value
            // below is not overwritten by them.
            this.ContentGrid.ClearValue(FrameworkElement.MinWidthProperty);
            this.ContentGrid.ClearValue(FrameworkElement.WidthProperty);
            this.ContentGrid.Width = this.ContentGrid.ActualWidth;
        }

        private void UnfreezeContentGridWidth(bool showLeftPanel)
        {
            if (showLeftPanel == false)
            {
                // With the panel hidden, MinWidth follows the nearest ancestor Grid's ActualWidth,
                // passed through MathOperationConverter with Addition and DialogLeftPanelWidth as
                // the parameter.
                this.ContentGrid.SetBinding(MinWidthProperty, new Binding(nameof(this.ActualWidth)) { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Grid), 1), Converter = new MathOperationConverter() { Operation = MathOperation.Addition }, Mode = BindingMode.OneWay, ConverterParameter = DialogLeftPanelWidth });
            }
            else
            {
                this.ContentGrid.ClearValue(MinWidthProperty);
            }

            // Width always follows the nearest ancestor Grid's ActualWidth, which replaces the
            // fixed value from FreezeContentGridWidth.
            var b = new Binding(nameof(this.ActualWidth)) { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Grid), 1), Mode = BindingMode.OneWay };
            this.ContentGrid.SetBinding(WidthProperty, b);
        }

        private void ToolViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ShowLeftPanel changes are acted on; the cast assumes the sender is the
            // ToolViewModel.
            if (e.PropertyName == nameof(ToolViewModel.ShowLeftPanel))
                this.XtUIManager_ShowLeftPanelChanged(sender, ((ToolViewModel)sender).ShowLeftPanel);
        }

        private void XtUIManager_ShowLeftPanelChanged(object sender, bool e)
        {
            // Setting IsChecked in code does not raise Click, so changes that come from the view
            // model add no statistics.
            this.showLeftPanelButton.IsChecked = e;
            this.UpdateWidthAccordingWithShowLeftPanel(e);
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // This subscription is paired with the removal in MetroWindow_Unloaded, and both use
            // whatever DataContext is current at the time.
            if (DataContext is ToolViewModel toolViewModel)
                toolViewModel.PropertyChanged += this.ToolViewModel_PropertyChanged;
        }
        private void MetroWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is ToolViewModel toolViewModel)
                toolViewModel.PropertyChanged -= this.ToolViewModel_PropertyChanged;
        }

        private void HideLeftPanelStoryboard_Completed(object sender, EventArgs e)
        {
            // Chooses between hiding and showing from the global setting, not from the toggle's
            // state.
            if (ShowLeftPanel == false)
            {
                Wizard.HideLeftPanel();
                return;
            }

            Wizard.ShowLeftPanel();
        }

        #endregion Handling of "Left panel Show/Hide" button

        #region Toturial screenshot support

        /// <summary>
        /// Looked up by name on every access; null when no FrameworkElement named toolGrid exists.
        /// </summary>
        public FrameworkElement ScreenshotElement => this.FindName("toolGrid") as FrameworkElement;
        /// <summary>
        /// No descriptor is supplied for screenshots of this window.
        /// </summary>
        public XtScreenshotDescriptor ScreenshotDescriptor => null;

        #endregion Toturial screenshot support
        public double WidthCorrection => _widthCorrection;
    }
}
