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
                model.RequestShowMessage += new ShowMessageBox(handler.RequestShowMessage);
                model.RequestYesNoMessage += new ShowYesNoMessageDialog(handler.RequestYesNoMessage);
                model.RequestOpenInfoDialog += new OpenInfoDialog(handler.RequestOpenInfoDialog);
                model.RequestInstallLicense += new InstallLicense(handler.RequestInstallLicense);
                model.RequestUninstallLicense += new InstallLicense(handler.RequestUninstallLicense);

                window.ShowDialog();
            }
            finally
            {
                model.RequestUninstallLicense -= new InstallLicense(handler.RequestUninstallLicense);
                model.RequestInstallLicense -= new InstallLicense(handler.RequestInstallLicense);
                model.RequestOpenInfoDialog -= new OpenInfoDialog(handler.RequestOpenInfoDialog);
                model.RequestYesNoMessage -= new ShowYesNoMessageDialog(handler.RequestYesNoMessage);
                model.RequestShowMessage -= new ShowMessageBox(handler.RequestShowMessage);

                this.RecordEnd(false);
            }

            return Task.CompletedTask;
        }
    }
}
