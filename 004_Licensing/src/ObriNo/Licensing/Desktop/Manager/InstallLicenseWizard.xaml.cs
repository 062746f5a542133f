/*
 * Code-behind for the install wizard window; the constructor loads the XAML, which holds a wizard
 * with a licence code box and a finish button. Finish carries out the wizard's action: activating
 * the key typed in, or asking for a trial licence (the code box is then hidden).
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using ObriNo.Licensing.Desktop.Manager.Toolkit;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    public partial class InstallLicenseWizard : Window
    {
        private readonly ActionType finishAction;

        public InstallLicenseWizard(ActionType finishAction = ActionType.ActivateLicense)
        {
            this.InitializeComponent();
            this.finishAction = finishAction;
            this.LicenseCodeTextBox.Visibility = finishAction == ActionType.ActivateLicense ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnFinishClick(object sender, RoutedEventArgs e)
        {
            try
            {
                LicenseManipulator.Execute(this.finishAction, new Dictionary<string, string> { ["key"] = this.LicenseCodeTextBox.Text });
                this.Close();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
    }
}
