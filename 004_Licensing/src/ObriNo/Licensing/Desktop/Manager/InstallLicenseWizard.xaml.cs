/*
 * Code-behind for the install wizard window; the constructor loads the XAML, which holds a wizard
 * with a licence code box and a finish button.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using ObriNo.Licensing.Desktop.Manager.Toolkit;
    using ObriNo.Licensing.Utilities;
    using ObriNo.Licensing.Utilities.Desktop;
    using System.Windows;
    using System.Windows.Controls;

    public partial class InstallLicenseWizard : Window
    {
        public InstallLicenseWizard()
        {
            this.InitializeComponent();
        }
    }
}
