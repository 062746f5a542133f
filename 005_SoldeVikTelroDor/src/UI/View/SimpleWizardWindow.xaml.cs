/*
 * Hosts a tool's view model in a wizard-style window and connects it to dialog results, scrolling
 * and usage statistics. When DataContext becomes a ToolViewModel that has BehaviorSettings, the
 * window subscribes to its RequestClose event and creates the helper that records user-initiated
 * closes. On Loaded it notifies the view model at ContextIdle priority, hooks mouse-wheel
 * scrolling on the parameter list and logs open statistics. Closing is blocked while a Metro
 * dialog is visible, both in OnClosing and in the close command's CanExecute. Closes requested by
 * the view model set DialogResult to true, and closes made through the close command set it to
 * false.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using System.Windows.Input;
using System.ComponentModel;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Interaction logic for SimpleWizardWindow.xaml
    /// </summary>
    /// <remarks>
    /// This class is used by the UI framework to create a simple wizard-style window that contains the default OK/CANCEL buttons.
    /// </remarks>
    public partial class SimpleWizardWindow
    {
        #region Constructors
        public SimpleWizardWindow()
        {
            // Language is set before InitializeComponent so that bindings and formatting in the
            // XAML load with the current culture rather than the default.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            MetroDialogOptions.ColorScheme = MetroDialogColorScheme.Accented;
            Loaded += SimpleWizardWindow_Loaded;
            DataContextChanged += OnDataContextChanged;
            Unloaded += SimpleWizardWindow_Unloaded;
        }

        #endregion



        #region Methods

        /// <summary>
        /// This method should be used to set the ResourceDictionary for the tool
        /// </summary>
        /// <param name="toolName">The tool with these resources</param>
        public void LoadResources(string toolName)
        {
            ResourceDictionary rd = new ResourceDictionary();
            // For toolName "Foo" this resolves to
            // "/TelroDor;component/Resources/Foo/Resources.xaml" in the TelroDor assembly; a
            // missing file fails when Source is assigned.
            rd.Source = new Uri("/TelroDor;component/Resources/" + toolName + "/Resources.xaml", UriKind.RelativeOrAbsolute);
            this.Resources.MergedDictionaries.Add(rd);

        }

        /// <summary>
        /// The cast throws if DataContext holds a different type, and a null DataContext makes
        /// ToolName throw when it dereferences Tool.
        /// </summary>
        private ToolViewModel ToolViewModel => (ToolViewModel)DataContext;
        private string ToolName => ToolViewModel.Tool.ToolName;

        protected override async void OnClosing(CancelEventArgs e)
        {
            if (e.Cancel == false)
            {
                // A close is vetoed while a Metro dialog is shown over this window, so the dialog
                // cannot be orphaned.
                var dialog = await DialogManager.GetCurrentDialogAsync<BaseMetroDialog>(this);
                if (dialog is not null && dialog.IsVisible)
                    e.Cancel = true;
            }

            // Prevent multiple window issue if user double clicks on X
            if (e.Cancel == false)
                Hide();

            base.OnClosing(e);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var behaviorSettings = (e.NewValue as ToolViewModel)?.BehaviorSettings;
            // Only a ToolViewModel with non-null BehaviorSettings gets past this point, so the
            // statistics helper and the RequestClose subscription are set up for that case alone.
            if (behaviorSettings is null)
                return;

            // The helper is rebuilt on each qualifying DataContext change and is used by
            // CloseWindowCommand_Executed.
            _closedByUserStatisticsHelper = new WindowClosedByUserStatisticsHelper(this, behaviorSettings.ToolName, StatisticsPropertyType.DialogClosedByUser);

            if (e.OldValue is ToolViewModel oldViewModel)
            {
                // Unsubscribing the previous view model stops a detached view model from closing
                // this window.
                oldViewModel.RequestClose -= OnRequestClose;
            }
            if (e.NewValue is ToolViewModel newViewModel)
            {
                newViewModel.RequestClose += OnRequestClose;
            }
        }

        private void OnRequestClose(object? sender, EventArgs args)
        {
            // DialogResult may only be set on a window shown modally; true marks completion
            // requested by the view model.
            if (ComponentDispatcher.IsThreadModal)
                DialogResult = true;
            this.Close();
        }
        private ScrollViewer? _scrollViewer;

        private void SimpleWizardWindow_Loaded(object sender1, RoutedEventArgs args)
        {
            var viewModel = ToolViewModel;
            var toolName = ToolName;
            // The captured view model is passed in rather than read later, and ContextIdle runs
            // the callback after layout and rendering work has drained.
            this.Dispatcher.BeginInvoke(new Action<ToolViewModel>((x) =>
            {
                if (x is not null)
                    x.OnSimpleWizardWindowLoaded();
            }), DispatcherPriority.ContextIdle, viewModel);
            // The ScrollViewer lives inside ListOfParams' template. Passing true receives wheel
            // events even after child controls have marked them handled.
            _scrollViewer = (ScrollViewer)ListOfParams.Template.FindName("ListOfParamsScrollViewer", ListOfParams);
            if (_scrollViewer is not null)
                _scrollViewer.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(ScrollViewer_MouseWheel), true);

            async void SimpleWizardWindow_Loaded1(object? sender, EventArgs args)
            {
                ((Window)sender!).SourceInitialized -= SimpleWizardWindow_Loaded1;
                // The local handler removes itself first, so OpenTime is logged at most once per
                // subscription.
                if (StatisticsUtility.Instance.IsAppInformationEnabled(toolName) is true)
                {
                    await this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,
                        new Action(() => StatisticsUtility.Instance.LogEvent(toolName, StatisticsPropertyType.OpenTime))).Task;
                }
            }
            SourceInitialized += SimpleWizardWindow_Loaded1;
            // Open is logged immediately during Loaded, while OpenTime is deferred to ContextIdle.
            if (StatisticsUtility.Instance.IsAppInformationEnabled(toolName) is true)
            {
                StatisticsUtility.Instance.LogEvent(toolName, StatisticsPropertyType.Open);
            }
        }
        private void ScrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled)
            {
                DependencyObject? parent = e.MouseDevice.DirectlyOver as DependencyObject;
                if (parent is not null)
                {
                    // The wheel is left alone while the pointer is over an open drop-down or
                    // inside an open popup, so those controls scroll instead of the list.
                    if (parent is ComboBox { IsDropDownOpen: true }
                        || parent is AutoCompleteBox { IsDropDownOpen: true }
                        || TreeHelper.TryFindParent<Popup>(parent)?.IsOpen == true)
                    {
                        return;
                    }
                }
                // The focused element within the event source's focus scope is checked too, which
                // catches an open AutoCompleteBox or an expanded PopupButton even when the pointer
                // is elsewhere.
                var parentAuto = FocusManager.GetFocusedElement(FocusManager.GetFocusScope((DependencyObject)e.OriginalSource)) as DependencyObject;
                if (parentAuto is not null)
                {
                    if (TreeHelper.TryFindParent<AutoCompleteBox>(parentAuto)?.IsDropDownOpen == true)
                    {
                        return;
                    }
                    if (TreeHelper.TryFindParent<PopupButton>(parentAuto)?.IsExpanded == true)
                    {
                        return;
                    }
                }
                if (sender is ScrollViewer scv)
                {
                    // A wheel notch up (Delta +120) lowers VerticalOffset by 120, moving the list
                    // toward its top.
                    scv.ScrollToVerticalOffset(scv.VerticalOffset - e.Delta);
                }
            }
        }

        private void SimpleWizardWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= SimpleWizardWindow_Loaded;
            this.Unloaded -= SimpleWizardWindow_Unloaded;
            if (_scrollViewer is not null)
                _scrollViewer.RemoveHandler(MouseWheelEvent, new MouseWheelEventHandler(ScrollViewer_MouseWheel));
        }
        #endregion Methods

        private void CloseWindowCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!e.Handled)
            {
                // The helper is null if no DataContext with BehaviorSettings was ever assigned,
                // and then nothing is logged.
                _closedByUserStatisticsHelper?.LogEvent();
                e.Handled = true;
                // false tells a modal caller that the user dismissed the window.
                if (ComponentDispatcher.IsThreadModal)
                    DialogResult = false;
                this.Close();
            }
        }

        private void CloseWindowCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var dialog = DialogManager.GetCurrentDialogAsync<BaseMetroDialog>(this).Result;
            // This matches OnClosing, keeping the close command disabled while a dialog is
            // visible.
            e.CanExecute = dialog is null || !dialog.IsVisible;
            e.Handled = true;
        }

        private async void CustomizeBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (DataContext is not ToolViewModel toolViewModel)
                return;
            var behaviorSettings = toolViewModel.BehaviorSettings;
            if (behaviorSettings is not null)
            {
                // Use of Customize is logged before the dialog opens; without BehaviorSettings
                // there is nothing to edit, so the method returns.
                StatisticsUtility.Instance.LogEvent(behaviorSettings.ToolName, StatisticsPropertyType.Customize);
            }
            else
                return;
            string? msg = null;
            try
            {
                var customizeDialog = new CustomizeDialog();
                // The dialog edits the live BehaviorSettings instance through a property-grid view
                // model typed as BehaviorSettings.
                customizeDialog.DataContext = new PropertiesViewModelBase(typeof(BehaviorSettings), behaviorSettings);
                customizeDialog.Owner = this;
                // The customize dialog's result becomes this window's DialogResult.
                DialogResult = await this.ShowDialogAsync(customizeDialog);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"There was an error customizing the parameters: {behaviorSettings.ToolName}");
                // msg stays null on success, so the error dialog appears only after an exception
                // has been logged, and it shows the full exception text.
                msg = StacktraceUtility.ToFullString(ex);
            }
            if (!string.IsNullOrWhiteSpace(msg))
                await this.ShowMessageAsync("Error Customizing Parameters", msg);
        }

        private void CustomizeBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }


        private WindowClosedByUserStatisticsHelper? _closedByUserStatisticsHelper;
        public bool ShowSuccessMessage { get; set; } = true;
    }
}
