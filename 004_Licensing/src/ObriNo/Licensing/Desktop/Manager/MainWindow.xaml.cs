/*
 * Code-behind for the main window; its constructor loads the XAML layout, whose only content is a
 * tree view named VersionTreeView that code reaches by that field name.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using ObriNo.Licensing.Core;
    using ObriNo.Licensing.Desktop.Manager.Toolkit;
    using ObriNo.Licensing.Exceptions;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
            this.ShowLicenseState();
        }

        private void ShowLicenseState()
        {
            this.VersionTreeView.Items.Clear();
            this.VersionTreeView.Items.Add(LicenseManipulator.GetLicenseState());
        }

        private void OnInstallLicenseClick(object sender, RoutedEventArgs e)
        {
            new InstallLicenseWizard { Owner = this }.ShowDialog();
            this.ShowLicenseState();
        }

        private void OnInstallLicenseFileClick(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }
            try
            {
                LicenseManipulator.InstallLicense(dialog.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
            this.ShowLicenseState();
        }

        private void OnProxyClick(object sender, RoutedEventArgs e)
        {
            new ProxyWindow { Owner = this }.ShowDialog();
        }
    }
}
