/*
 * Code-behind for a catalog window that shows view-model messages, handles the close and customize
 * commands, and runs long operations behind a progress dialog. When the DataContext changes, the
 * ShowMessage handler moves from the old TotalCatalogViewModel to the new one, so each message is
 * shown once in an affirmative dialog. Customize records a statistics entry for the current tool
 * item before opening the dialog. A long operation shows an indeterminate progress dialog, hands
 * its progress to the StoreHolder singleton, and runs the action on the thread pool.
 */
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;
using SoldeVik.TelroDor.Utilities;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using SoldeVik.TelroDor.UI.Dialogs;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using DialogCoordinator = SoldeVik.TelroDor.UI.Common.Dialogs.DialogCoordinator;

namespace SoldeVik.TelroDor.UI.View.SmartCatalog
{
    public partial class TotalCatalogWindow : SoldeVik.TelroDor.MahApps.Metro.Controls.MetroWindow, ILongOperationHandler, IComponentConnector
    {
        public TotalCatalogWindow()
        {
            // WPF formats bindings as en-US by default; this makes dates and numbers follow the
            // user's current culture.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
            MetroDialogOptions.ColorScheme = MetroDialogColorScheme.Accented;
        }
        private TotalCatalogViewModel ViewModel => (TotalCatalogViewModel)DataContext;

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldValue = e.OldValue as TotalCatalogViewModel;
            // Detaching from the old view model prevents duplicate dialogs and stops it from
            // keeping this window alive.
            if (oldValue != null) oldValue.ShowMessage -= OnMessage;
            var newValue = e.NewValue as TotalCatalogViewModel;
            if (newValue != null) newValue.ShowMessage += OnMessage;
        }

        /// <summary>
        /// The handler is async void, so the empty catch keeps a failed dialog from raising an
        /// unhandled exception on the dispatcher.
        /// </summary>
        private async void OnMessage(string msg)
        {
            try
            {
                var result = await this.ShowMessageAsync(XtCommon.XtTitle, msg, MessageDialogStyle.Affirmative, null);
            }
            catch
            {
            }
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            // DialogResult can only be set when the window was opened with ShowDialog, so it is
            // skipped for a modeless window.
            if (ComponentDispatcher.IsThreadModal)
                DialogResult = false;
            Hide();
            Close();
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            BaseMetroDialog? dialog = this.GetCurrentDialogAsync<BaseMetroDialog>().Result;
            // Closing is disabled while a Metro dialog is visible in this window.
            e.CanExecute = (dialog == null || !dialog.IsVisible);
            e.Handled = true;
        }

        private void Customize_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Customize_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // If the DataContext is not a ToolViewModel or has no tool item, the method returns
            // without recording statistics or opening a dialog.
            var vm = this.DataContext as ToolViewModel;
            IToolDefinition? tci = (vm == null) ? null : vm.TotalCatalogToolItem;
            if (tci != null)
                Statistics.PropertyValuesStats.Add(tci.TypeID, StatisticsPropertyType.Customize);
            else return;
            string? errMsg = null;
            try
            {
                var dlg = new CustomizeDialog();
                dlg.ArgTypeInfoManager = XtSingleton<ApplicationSettings>.Instance.GetTypeInfoManager(typeof(BehaviorSettings).TypeHandle).NewInfoManager(tci, false);
                dlg.Owner = this;
                XtCommon.RunCustomizeDialog(dlg);
            }
            catch (Exception ex)
            {
                XtMessageBox.ShowError(ex, $"Customize failed on {tci.TypeID}");
                errMsg = ex.Message;
            }
            // The failure is shown twice, first as an error box and then as an in-window message
            // dialog that is not awaited.
            if (!string.IsNullOrEmpty(errMsg))
                this.ShowMessageAsync(XtCommon.XtTitle, $"{Res.Fmt_Operation} {Res.Cap_Customize}:\n{errMsg}", MessageDialogStyle.Affirmative, null);
        }

        async Task ILongOperationHandler.RunLongOperation(Operation operation)
        {
            var cp = await DialogCoordinator.Instance.ShowProgressAsync(ViewModel, operation.Message, null);
            cp.SetIndeterminate();
            XtSingleton<StoreHolder>.Instance.SetProgress(cp.Progress);
            // The action runs off the UI thread so the progress dialog keeps updating, and it
            // cannot be cancelled.
            await Task.Run(operation.Action, CancellationToken.None);
            // The check avoids closing a dialog that is no longer open.
            if (cp.IsOpen)
                await cp.CloseAsync();
        }
    }
}
