/*
 * Code-behind for a WPF options control that saves a screenshot to a PNG file or the clipboard,
 * opens a customize dialog for a component, and attaches an error report. The control listens to
 * the Customize and Report events of its ButtonListOptionsViewModel data context. It moves those
 * subscriptions when the data context changes and drops them on Unloaded. Screenshots come from
 * the Screenshot element when it is set, otherwise from ScreenshotDescriptor. Each failing action
 * logs through ErrorReport.ReportCrash and then shows the exception message in a dialog on the
 * enclosing MetroWindow.
 */
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using Microsoft.Win32;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.UI.View.Screenshot;
using System.IO;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Interaction logic for XtButtonListOptions.xaml
    /// </summary>
    public partial class XtButtonListOptions
    {
        /// <summary>
        /// Element to capture; defaults to null, and when set it takes priority over
        /// ScreenshotDescriptor in both screenshot handlers.
        /// </summary>
        public static readonly DependencyProperty ScreenshotProperty =
            DependencyProperty.Register
                ("Screenshot", typeof (FrameworkElement), typeof (XtButtonListOptions), new PropertyMetadata(null));

        /// <summary>
        /// Describes what XtScreenshothelper.GetScreenBitmap should capture; read only when
        /// Screenshot is null.
        /// </summary>
        public static readonly DependencyProperty ScreenshotDescriptorProperty =
            DependencyProperty.Register
                ("ScreenshotDescriptor", typeof (XtScreenshotDescriptor), typeof (XtButtonListOptions),
                 new PropertyMetadata(null));

        public XtButtonListOptions()
        {
            InitializeComponent();
            // Subscribed once here, so the view model events can be detached when the control
            // leaves the tree.
            Unloaded += UserControl_Unloaded;
        }

        public FrameworkElement Screenshot
        {
            get { return (FrameworkElement) GetValue(ScreenshotProperty); }
            set { SetValue(ScreenshotProperty, value); }
        }

        public XtScreenshotDescriptor ScreenshotDescriptor
        {
            get { return (XtScreenshotDescriptor) GetValue(ScreenshotDescriptorProperty); }
            set { SetValue(ScreenshotDescriptorProperty, value); }
        }

        /// <summary>
        /// Uses the logical Parent when it is a MetroWindow, otherwise starts at GetParentObject
        /// and walks the visual tree upward until a MetroWindow is reached.
        /// </summary>
        private MetroWindow ParentWindow
        {
            get
            {
                var window = Parent as MetroWindow;
                if (window != null)
                    return window;

                DependencyObject parent = this.GetParentObject();
                while (!(parent is MetroWindow))
                    parent = VisualTreeHelper.GetParent(parent);

                var parentWindow = parent as MetroWindow;
                return parentWindow;
            }
        }

        private ButtonListOptionsViewModel ViewModel
        {
            // A direct cast, so a DataContext of any other type throws InvalidCastException; a
            // null DataContext yields null.
            get { return (ButtonListOptionsViewModel) DataContext; }
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The `as` casts turn non-view-model values into null, which the wire and unwire
            // helpers ignore; unwiring the old value first keeps a handler from being attached to
            // two view models.
            ButtonListOptionsViewModel oldViewModel = e.OldValue as ButtonListOptionsViewModel;
            UnwireViewModelEvents(oldViewModel);
            ButtonListOptionsViewModel viewModel = e.NewValue as ButtonListOptionsViewModel;
            WireViewModelEvents(viewModel);
        }

        private void WireViewModelEvents(ButtonListOptionsViewModel viewModel)
        {
            if (viewModel == null)
                return;

            // Both handlers are added and removed together, so the view model always has either
            // both or neither.
            viewModel.Customize += HandleCustomizeTool;
            viewModel.Report += HandleReport;
        }

        private void UnwireViewModelEvents(ButtonListOptionsViewModel viewModel)
        {
            if (viewModel == null)
                return;

            viewModel.Customize -= HandleCustomizeTool;
            viewModel.Report -= HandleReport;
        }

        /// <summary>
        /// Marks the report as attached with the result of ErrorReport.CopyReport; if that throws,
        /// the crash is logged with the component name and the message is shown afterwards.
        /// </summary>
        private void HandleReport(object sender, ComponentEventArgs e)
        {
            string sMsg = null;
            try
            {
                e.ReportAttached = ErrorReport.CopyReport();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportCrash(ex, Properties.Resources.ErrorMessageBoxText, e.Component.Name);
                sMsg = ex.Message;
            }
            // The dialog is opened outside the catch block and only when the exception supplied a
            // non-empty message.
            if (!String.IsNullOrEmpty(sMsg))
                ParentWindow.ShowMessageAsync(Properties.Resources.ErrorMessageBoxCaption, Properties.Resources.ErrorMessageSendMail + sMsg, MessageDialogStyle.Affirmative);
        }

        /// <summary>
        /// With isSimple it builds a mailto URI from the synchronous report parameters, escaping
        /// only the body. Otherwise it awaits the async parameters, sends them through
        /// MailApiClass, and sets ReportAttached when SendEmail returns a positive value. Null
        /// parameters end either path early.
        /// </summary>
        private static async void SendMailReport(ComponentEventArgs e, bool isSimple)
        {
            if (isSimple)
            {
                ErrorReport.ExtendedReport("Preparing to send an email report");

                var report = e.GetReportParameters();
                if (report == null)
                    return;

                Process.Start("mailto:" + Properties.Resources.SupportEmail + "?subject=" + report.Subject + "&body=" + Uri.EscapeDataString(report.Body));
                return;
            }

            var parameters = await e.GetReportParametersAsync();
            if (parameters == null)
                return;

            ButtonListOptionsViewModel.MailApiClass emailAPI = new ButtonListOptionsViewModel.MailApiClass();
            emailAPI.Recipient = Properties.Resources.SupportEmail;
            if ((emailAPI.SendEmail(parameters.Subject, parameters.Body, false)) > 0)
            {
                ComponentEventArgs emailArgs = e;
                emailArgs.ReportAttached = true;
            }
        }

        private void ScreenshotToFile_Click(object sender, RoutedEventArgs e)
        {
            var window = ParentWindow;
            string error = null;
            string filename = null;
            try
            {
                var dlg = new SaveFileDialog();
                dlg.OverwritePrompt = true;
                // Path and file existence are not checked, so the dialog accepts new file names in
                // folders the user types.
                dlg.CheckPathExists = false;
                dlg.CheckFileExists = false;
                dlg.ValidateNames = true;
                dlg.Filter = Properties.Resources.PngDialogFilter;
                dlg.AddExtension = true;
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

                var saveFileDialog = dlg;
                // ShowDialog returns a nullable bool; only an explicit false cancels, and the
                // method returns before any capture.
                if (saveFileDialog.ShowDialog(window) == false)
                    return;
                filename = saveFileDialog.FileName;

                // Either source produces a bitmap that the PNG encoder wraps as a single frame.
                var rtb =
                    Screenshot != null
                        ? Screenshot.GetBitmap()
                        : XtScreenshothelper.GetScreenBitmap(ScreenshotDescriptor);

                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(rtb));
                using (var stream = File.OpenWrite(filename))
                    encoder.Save(stream);

                // Marked handled only after the file was written; an exception skips this.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                ErrorReport.ReportCrash(ex, Properties.Resources.ErrorScreenshot, filename);
                error = ex.Message;
            }
            // The error dialog uses the accented colour scheme and appears only when the caught
            // exception had a message.
            if (!String.IsNullOrEmpty(error))
                window.ShowMessageAsync(Properties.Resources.ErrorMessageBoxCaption, Properties.Resources.ErrorMessageScreenshot + error, MessageDialogStyle.Affirmative, new MetroDialogSettings() { ColorScheme = MetroDialogColorScheme.Accented });
        }

        /// <summary>
        /// Records a ScreenshotToClipboard statistic before the capture, so it is counted even if
        /// the copy then fails.
        /// </summary>
        private void ScreenshotToClipboard_Click(object sender, RoutedEventArgs e)
        {
            ButtonListOptionsViewModel viewModel = this.ViewModel;
            // Each link of the chain view model, optional view model, click args may be null; any
            // null leaves the component null and skips the statistic.
            SoldeVik.TelroDor.Core.IComponent component = null;
            if (viewModel != null)
            {
                IButtonListOptionalViewModel optionalViewModel = viewModel.OptionalViewModel;
                if (optionalViewModel != null)
                {
                    ComponentEventArgs args = optionalViewModel.ClickEventArgs;
                    if (args != null)
                    {
                        component = args.GetComponent();
                    }
                }
            }
            // Statistics are recorded only for components that implement ITool, under the tool's
            // name.
            ITool tool = component as ITool;
            if (tool != null)
            {
                StatisticsManager.RecordStatistics(tool.Name, StatisticsPropertyType.ScreenshotToClipboard);
            }
            string error = null;
            try
            {
                var rtb =
                    Screenshot != null
                        ? Screenshot.GetBitmap()
                        : XtScreenshothelper.GetScreenBitmap(ScreenshotDescriptor);

                // The bitmap goes into a DataObject as an image and reaches the clipboard through
                // ErrorReport.SetClipboardData.
                var data = new DataObject();
                data.SetImage(rtb);
                ErrorReport.SetClipboardData(data);
            }
            catch (Exception ex)
            {
                ErrorReport.ReportCrash(ex, Properties.Resources.ErrorScreenshotClipboard);
                error = ex.Message;
            }
            if (!String.IsNullOrEmpty(error))
                ParentWindow.ShowMessageAsync(Properties.Resources.ErrorMessageBoxCaption, Properties.Resources.ErrorMessageScreenshot + error, MessageDialogStyle.Affirmative, new MetroDialogSettings() { ColorScheme = MetroDialogColorScheme.Accented });
        }

        /// <summary>
        /// Counts a Customize statistic for the component from the view model's click args, then
        /// opens a modal dialog whose content is built for the component carried by the event args,
        /// using BehaviorSettings.
        /// </summary>
        private void HandleCustomizeTool(object sender, ComponentEventArgs e)
        {
            ButtonListOptionsViewModel viewModel = this.ViewModel;
            SoldeVik.TelroDor.Core.IComponent component = null;
            if (viewModel != null)
            {
                IButtonListOptionalViewModel optionalViewModel = viewModel.OptionalViewModel;
                if (optionalViewModel != null)
                {
                    ComponentEventArgs args = optionalViewModel.ClickEventArgs;
                    if (args != null)
                    {
                        component = args.GetComponent();
                    }
                }
            }
            ITool tool = component as ITool;
            if (tool != null)
            {
                StatisticsManager.RecordStatistics(tool.Name, StatisticsPropertyType.Customize);
            }
            string sMsg = null;
            try
            {
                var dlg = new CustomizeDialog();
                // The settings UI is created for e.GetComponent(), which can differ from the
                // component used for the statistic above.
                dlg.SetContent(SoldeVik.TelroDor.Tools.EditingToolsRepository.CreateUserInterface(typeof(BehaviorSettings), e.GetComponent()));
                // The dialog owner comes from WindowUtil.GetXToolsWin applied to the enclosing
                // MetroWindow.
                var window = WindowUtil.GetXToolsWin(this.ParentWindow);
                WindowUtil.ShowModalDialog(Properties.Resources.CustomizeButtonWindow, dlg, window);
            }
            catch (Exception ex)
            {
                // Failures while building or showing the dialog are logged with the event's
                // component name and then reported to the user.
                ErrorReport.ReportCrash(ex, Properties.Resources.ErrorButtonListCustomize, e.Component.Name);
                sMsg = ex.Message;
            }
            if (!String.IsNullOrEmpty(sMsg))
                ParentWindow.ShowMessageAsync(Properties.Resources.ErrorMessageBoxCaption, Properties.Resources.ErrorMessageDialogCluster + sMsg, MessageDialogStyle.Affirmative);
        }

        /// <summary>
        /// Removes the view model handlers and this Unloaded handler itself, so later Unloaded
        /// events do not call it again; the constructor is the only place that subscribes it.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            UnwireViewModelEvents(this.ViewModel);
            Unloaded -= UserControl_Unloaded;
        }
    }
}
