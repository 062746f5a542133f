/*
 * Code-behind for the domain manager window that hands button clicks and database selection to the
 * DomainManagerViewModel held in DataContext, and asks the user about unsaved changes when the
 * window closes. Loaded locates the properties ScrollViewer in the control template, attaches a
 * mouse-wheel handler, subscribes to the view model's DatabaseSelected event and counts an open in
 * the statistics, while Unloaded detaches these again. Most handlers return early when DataContext
 * is null, so a click made before a view model is assigned does nothing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Interaction logic for DomainManagerWindow.xaml
    /// </summary>
    public partial class DomainManagerWindow : MetroWindow, IScreenshotSource
    {
        /// <summary>
        /// Set only after the user chose to save or to discard, so that the Close call made from
        /// OnClosing passes through without a second prompt.
        /// </summary>
        private bool closeConfirmed;
        private readonly WindowClosedByUserStatisticsHelper closedByUserStatistics;
        private DomainUsageSearch unloadSubscription;
        private DomainUsageSearch loadSubscription;
        private ScrollViewer propertiesScrollViewer;
        private FrameworkElement emptyStateAnchor;

        #region Constructors

        public DomainManagerWindow()
        {
            this.InitializeComponent();

            this.MetroDialogOptions.ColorScheme = MetroDialogColorScheme.Accented;
            this.Loaded += this.OnLoadedAttachScroll;
            this.Unloaded += this.OnUnloadedDetach;

            // Records a closed-by-user statistic under the same StatisticsKey that
            // OnLoadedAttachScroll uses for its open counter.
            this.closedByUserStatistics = new WindowClosedByUserStatisticsHelper(this, StatisticsKey, StatisticsPropertyType.DialogClosedByUser);
        }

        #endregion

        #region Properties

        /// <summary>
        /// A null DataContext gives null, which the handlers check, but a DataContext of any other
        /// type makes this cast throw InvalidCastException.
        /// </summary>
        private DomainManagerViewModel ViewModel => (DomainManagerViewModel)this.DataContext;

        #endregion

        #region Event Handlers

        public async void OnDatabasePathSelected(object sender, DatabasePathSelectedEventArgs e)
        {
            var viewModel = this.ViewModel;
            if (viewModel is null)
            {
                return;
            }

            await viewModel.ChangeDatabase(e.DatabasePath);
        }

        protected override async void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            var viewModel = this.ViewModel;
            if (this.closeConfirmed || viewModel is null || !viewModel.HasPendingChanges)
            {
                return;
            }

            // Cancel has to be set before the first await, because the closing event is finished
            // once this async void method yields; if it is not cancelled here, the window closes
            // while the dialog is still open.
            e.Cancel = true;

            // Affirmative saves and then closes, Negative closes without saving, and the auxiliary
            // button leaves the window open with closeConfirmed still false.
            var result = await this.ShowMessageAsync("Unsaved Changes", "There are unsaved changes made to domains. Do you want to save them?", MessageDialogStyle.AffirmativeAndNegativeAndSingleAuxiliary);
            if (result == MessageDialogResult.Affirmative)
            {
                await viewModel.ApplyChanges(new ViewModelProgressReporter(viewModel));
            }
            else if (result != MessageDialogResult.Negative)
            {
                // Cancel close
                return;
            }

            // Set before Close so that the nested OnClosing call returns at the first check.
            this.closeConfirmed = true;
            this.Close();
        }

        private void OnLoadedAttachScroll(object sender, RoutedEventArgs e)
        {
            // Find the ScrollViewer inside the DomainPropertiesItemsControl template
            this.propertiesScrollViewer = (ScrollViewer)this.DomainPropertiesItemsControl.Template.FindName("DomainPropertiesScrollViewer", this.DomainPropertiesItemsControl);

            if (this.propertiesScrollViewer is not null)
            {
                // Passing true for handledEventsToo makes the handler run even after an inner
                // control has already marked the wheel event as handled.
                this.propertiesScrollViewer.AddHandler(UIElement.MouseWheelEvent, new MouseWheelEventHandler(this.DomainPropertiesScrollViewer_MouseWheel), true);
            }

            this.ViewModel.DatabaseSelected += this.OnDatabasePathSelected;

            // Uses the "no domains" label when the collection view has no DomainViewModel items,
            // and the properties scroll viewer otherwise.
            this.emptyStateAnchor = this.ViewModel != null && !this.ViewModel.DomainCollectionView.OfType<DomainViewModel>().Any() ? this.NoDomainsLabel : (FrameworkElement)this.propertiesScrollViewer;

            this.ContentRendered += this.OnWindowLoaded;

            StatisticsManager.IncreaseValue(StatisticsKey, StatisticsPropertyType.Open);
        }

        private void OnUnloadedDetach(object sender, RoutedEventArgs args)
        {
            this.loadSubscription?.Dispose();
            this.unloadSubscription?.Dispose();
            this.Loaded -= this.OnLoadedAttachScroll;
            this.Unloaded -= this.OnUnloadedDetach;
            this.ViewModel.DatabaseSelected -= this.OnDatabasePathSelected;

            if (this.propertiesScrollViewer is not null)
            {
                // Removing with a new delegate instance works because delegates compare equal when
                // their target and method match.
                this.propertiesScrollViewer.RemoveHandler(UIElement.MouseWheelEvent, new MouseWheelEventHandler(this.DomainPropertiesScrollViewer_MouseWheel));
            }
        }

        private async void OpenFilterDialogButton_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.ViewModel;
            if (viewModel is null)
            {
                return;
            }

            await viewModel.OpenFilterDialogAsync();
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Acts only on wheel events that are already handled and only while keyboard focus is
        /// inside a Selector, so the outer viewer still scrolls when a focused list has taken the
        /// wheel.
        /// </summary>
        private void DomainPropertiesScrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled)
            {
                return;
            }

            var descendant = Keyboard.FocusedElement as DependencyObject;

            if (descendant is null || TreeHelper.TryFindParent<Selector>(descendant) is null)
            {
                return;
            }

            var scrollViewer = sender as ScrollViewer;

            if (scrollViewer is not null)
            {
                // Delta is positive when the wheel turns up, so an offset of 300 with a Delta of
                // 120 scrolls to 180.
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            }
        }

        public async void OpenDatabaseButton_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.ViewModel;
            if (viewModel is null)
            {
                return;
            }

            await viewModel.BrowseDatabaseAsync();
        }

        private async void OnOpenPathAsync(object sender, RoutedEventArgs e)
        {
            var viewModel = this.ViewModel;
            if (viewModel is null)
            {
                return;
            }

            await viewModel.ChangeDatabase(viewModel.DatabasePath);
        }

        private async void OnToolRunAsync(object sender, RoutedEventArgs args)
        {
            var viewModel = this.ViewModel;
            if (viewModel is null)
            {
                return;
            }

            await viewModel.ApplyChanges(new ViewModelProgressReporter(viewModel));
        }

        private async void OnFilterChangedAsync(object sender, RoutedEventArgs args)
        {
            Button okButton = (Button)sender;

            // The button is disabled while the changes are applied, so repeated clicks cannot
            // start another apply; Close then runs OnClosing as usual.
            okButton.IsEnabled = false;

            await this.ViewModel.ApplyChanges(new ViewModelProgressReporter(this.ViewModel));

            okButton.IsEnabled = true;

            this.Close();
        }

        private async void OnFilterDialogAsync(object sender, RoutedEventArgs e)
        {
            // Apply pending changes without closing the window
            Button button = (Button)sender;

            button.IsEnabled = false;

            await this.ViewModel.ApplyChanges(new ViewModelProgressReporter(this.ViewModel));

            button.IsEnabled = true;
        }

        /// <summary>
        /// Throws for a null tool and returns false when there is no view model; otherwise it shows
        /// the wizard modally with this window as owner and returns true only when ShowDialog
        /// returns true.
        /// </summary>
        private bool ShowToolWizard(ToolViewModel tool)
        {
            if (tool is null)
            {
                throw new ArgumentNullException(nameof(tool));
            }

            if (this.ViewModel is null)
            {
                return false;
            }

            var toolName = tool.GetTool().Name;

            // Show a simple window to set up the tool
            XtWizardForm wizard = new XtWizardForm();

            wizard.DataContext = tool;
            wizard.Owner = this;
            wizard.LoadResources(toolName);

            // The elapsed-time statistic starts just before the modal dialog opens, under the
            // tool's name as its key.
            StatisticsManager.BeginSetElapsedTimeValue(toolName, StatisticsPropertyType.OpenTime);

            bool? result = wizard.ShowDialog();

            return result == true;
        }

        /// <summary>
        /// Refreshes the content binding of the sending <c>ContentControl</c>
        /// so that it picks up the current value.
        /// </summary>
        private void RefreshContentBinding(object sender, RoutedEventArgs e)
        {
            var source = sender as ContentControl;

            if (source is null)
            {
                return;
            }

            // Returns nothing when Content has no binding, and the method then does no work.
            var bindingExpr = BindingOperations.GetBindingExpression(source, ContentControl.ContentProperty);

            if (bindingExpr is null)
            {
                return;
            }

            // UpdateTarget reads the current source value into Content again, even when the source
            // raised no change notification.
            bindingExpr.UpdateTarget();
        }

        #endregion
    }
}
