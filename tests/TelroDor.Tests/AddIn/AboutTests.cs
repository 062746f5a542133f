using SoldeVik.TelroDor.UI.ViewModels;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The About window's view model (AboutItem) shows the add-in's version and the licence read through LicenseManager: with no licence
    // installed there is no user, licence type or maintenance to show and nothing to uninstall.
    public class AboutTests
    {
        [Fact]
        public void Without_a_licence_about_shows_the_version_and_nothing_to_uninstall()
        {
            var about = new AboutViewModel();

            var version = typeof(AboutViewModel).Assembly.GetName().Version;
            Assert.Equal($"{version.Major}.{version.Minor}.{version.Revision}", about.XToolsVersion);
            Assert.Equal((false, "", "", ""), (about.CanUninstallLicense, about.UserAndCompanyName, about.LicenseInfo, about.MaintenanceInfo));
            Assert.False(about.UnregisterCommand.CanExecute(null));
        }
    }
}
