/*
 * Shows the About window as a modal dialog owned by the main application window when the command
 * runs. The view model's request events are routed to a handler built around that window for the
 * life of the dialog, and are detached afterwards. A start entry is recorded before the dialog
 * opens, and an end entry is recorded once it closes.
 */
namespace SoldeVik.TelroDor.UI.Service.About
{
    using ArcGIS.Desktop.Framework;
    using System.Threading.Tasks;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Tools.Statistics;
    using SoldeVik.TelroDor.UI.Common;
    using SoldeVik.TelroDor.UI.Common.Commands;
    using SoldeVik.TelroDor.UI.View;
    using SoldeVik.TelroDor.UI.ViewModels;

    /// <summary>
    /// Button implementation to show the About dialog.
    /// </summary>
    public sealed class AboutItem : BaseCommandItem
    {
        /// <summary>
        /// Never reassigned after this initializer, so IsLicensed always reports true.
        /// </summary>
        private readonly bool babp = true;

        public AboutItem()
        {
            // The class name becomes the ID passed to both statistics calls.
            ID = nameof(AboutItem);
        }

        protected override bool IsLicensed => babp;

        /// <summary>
        /// Called when the button is clicked.
        /// </summary>
        protected override Task Invoke()
        {
            SingletonHolder2255.RecordStart(ID, StatisticsPropertyType.Click);

            AboutViewModel model = new();

            AboutWindow window = new()
            {
                DataContext = model,
                Owner = FrameworkApplication.Current.MainWindow
            };

            AboutHandler handler = new(window);

            try
            {
                // Subscriptions must come before ShowDialog, which blocks until the window closes;
                // requests raised while it is open reach the handler.
                model.RequestShowMessage += new ShowMessageBox(handler.RequestShowMessage);
                model.RequestYesNoMessage += new ShowYesNoMessageDialog(handler.RequestYesNoMessage);
                model.RequestOpenInfoDialog += new OpenInfoDialog(handler.RequestOpenInfoDialog);
                model.RequestInstallLicense += new InstallLicense(handler.RequestInstallLicense);
                model.RequestUninstallLicense += new InstallLicense(handler.RequestUninstallLicense);

                window.ShowDialog();
            }
            finally
            {
                // Removing a freshly built delegate works because delegates compare equal by
                // target and method. Running in finally detaches the handler even if ShowDialog
                // throws.
                model.RequestUninstallLicense -= new InstallLicense(handler.RequestUninstallLicense);
                model.RequestInstallLicense -= new InstallLicense(handler.RequestInstallLicense);
                model.RequestOpenInfoDialog -= new OpenInfoDialog(handler.RequestOpenInfoDialog);
                model.RequestYesNoMessage -= new ShowYesNoMessageDialog(handler.RequestYesNoMessage);
                model.RequestShowMessage -= new ShowMessageBox(handler.RequestShowMessage);

                SingletonHolder2265.RecordEnd(ID, false);
            }

            // All the work finished synchronously inside ShowDialog, so an already completed task
            // is returned.
            return Task.CompletedTask;
        }
    }
}
