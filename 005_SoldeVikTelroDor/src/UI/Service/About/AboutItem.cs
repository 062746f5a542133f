namespace SoldeVik.TelroDor.UI.Service.About
{
    using ArcGIS.Desktop.Framework;
    using System.Threading.Tasks;
    using SoldeVik.TelroDor.Tools.Statistics;
    using SoldeVik.TelroDor.UI.Common;
    using SoldeVik.TelroDor.UI.Common.Commands;
    using SoldeVik.TelroDor.UI.View;

    /// <summary>
    /// Button implementation to show the About dialog.
    /// </summary>
    public sealed class AboutItem : BaseCommandItem
    {
        private readonly bool babp = true;

        protected override bool IsLicensed => babp;

        /// <summary>
        /// Called when the button is clicked.
        /// </summary>
        protected override Task Invoke()
        {
            this.RecordStart(StatisticsPropertyType.Click);

            AboutViewModel model = new();

            AboutWindow window = new()
            {
                DataContext = model,
                Owner = FrameworkApplication.Current.MainWindow
            };

            AboutHandler handler = new(window);

            try
            {
                model.ShowMessageBox += new ShowMessageBox(handler.RequestShowMessage);
                model.YesNoMessageRequested += new ShowYesNoMessageDialog(handler.RequestYesNoMessage);
                model.OpenInfo += new OpenInfoDialog(handler.RequestOpenInfoDialog);
                model.InstallLicenseRequested += new InstallLicense(handler.RequestInstallLicense);
                model.UninstallLicenseRequested += new InstallLicense(handler.RequestUninstallLicense);

                window.ShowDialog();
            }
            finally
            {
                model.UninstallLicenseRequested -= new InstallLicense(handler.RequestUninstallLicense);
                model.InstallLicenseRequested -= new InstallLicense(handler.RequestInstallLicense);
                model.OpenInfo -= new OpenInfoDialog(handler.RequestOpenInfoDialog);
                model.YesNoMessageRequested -= new ShowYesNoMessageDialog(handler.RequestYesNoMessage);
                model.ShowMessageBox -= new ShowMessageBox(handler.RequestShowMessage);

                this.RecordEnd(false);
            }

            return Task.CompletedTask;
        }
    }
}
