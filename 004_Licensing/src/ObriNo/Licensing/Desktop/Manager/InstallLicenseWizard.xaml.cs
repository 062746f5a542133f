/*
 * Code-behind for the install wizard window; the constructor loads the XAML, which holds a wizard
 * with a licence code box and a finish button.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using ObriNo.Licensing.Desktop.Manager.Toolkit;
    using System.Windows;
    using System.Windows.Controls;

    public partial class InstallLicenseWizard : Window
    {
        public InstallLicenseWizard()
        {
            this.InitializeComponent();
        }

        private void OnFinishClick(object sender, RoutedEventArgs e)
        {
            try
            {
                LicenseManipulator.ActivateLicense(this.LicenseCodeTextBox.Text);
                this.Close();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
    }
}
